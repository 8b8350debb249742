using System;
using System.Collections.Generic;
using UnityEngine;

public class Timer {
	public float TimeLeft;
	public Action Callback;
	public TimeScaleLayer Layer;

	public Timer SetLayer(TimeScaleLayer layer) {
		Layer = layer;
		return this;
	}
}

public class TimerManager {
	private readonly List<Timer> timers = new List<Timer>();

	public Timer Start(float time, Action callback, TimeScaleLayer layer) {
		var timer = new Timer { TimeLeft = time, Callback = callback, Layer = layer };
		timers.Add(timer);
		return timer;
	}

	public void Update() {
		foreach (var timer in timers.ToArray()) {
			timer.TimeLeft -= Time.deltaTime * Game.TimeScale.GetScale(timer.Layer);
			if (timer.TimeLeft <= 0) {
				timers.Remove(timer);
				timer.Callback();
			}
		}
	}
}
