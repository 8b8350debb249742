using System.Collections.Generic;
using DG.Tweening;

public enum TimeScaleLayer { Common, Enemy, Unscaled }

public class TimeScale {
	private readonly Dictionary<TimeScaleLayer, float> scales = new Dictionary<TimeScaleLayer, float>();

	public float GetScale(TimeScaleLayer layer) {
		float scale;
		return scales.TryGetValue(layer, out scale) ? scale : 1;
	}

	public void SetScale(TimeScaleLayer layer, float scale, float time) {
		if (time == 0) {
			scales[layer] = scale;
		} else {
			DOTween.To(() => GetScale(layer), x => scales[layer] = x, scale, time);
		}
	}
}
