// Stand-in for the DOTween tweening library (DG.Tweening): tweens run by a component on a kept [DOTween] object.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening {
	public enum Ease { OutQuad, OutBack }

	public abstract class Tween {
		internal float delay, duration, elapsed;
		internal bool relative, killed, done;
		internal Ease ease = Ease.OutQuad;
		internal Action onUpdate, onComplete;

		internal void Goto(float time) {
			if (done || time < delay) return;
			done = Apply(time - delay);
			onUpdate?.Invoke();
			if (done) onComplete?.Invoke();
		}

		internal abstract bool Apply(float time);
	}

	public class Tweener : Tween {
		private readonly Func<float> getter;
		private readonly Action<float> setter;
		private float start, end;
		private bool begun;

		internal Tweener(Func<float> getter, Action<float> setter, float end, float duration) {
			this.getter = getter;
			this.setter = setter;
			this.end = end;
			this.duration = duration;
		}

		internal override bool Apply(float time) {
			if (!begun) {
				begun = true;
				start = getter();
				if (relative) end += start;
			}
			var p = duration > 0 ? Mathf.Clamp01(time / duration) : 1;
			var q = p - 1;
			setter(start + (end - start) * (ease == Ease.OutQuad ? 1 - q * q : 1 + 2.70158f * q * q * q + 1.70158f * q * q));
			return p >= 1;
		}
	}

	public class Sequence : Tween {
		private readonly List<(float at, Tween tween)> parts = new List<(float at, Tween tween)>();

		public Sequence Append(Tween tween) => Insert(duration, tween);

		public Sequence Join(Tween tween) => Insert(parts.Count > 0 ? parts[parts.Count - 1].at : 0, tween);

		private Sequence Insert(float at, Tween tween) {
			DOTween.active.Remove(tween);
			parts.Add((at, tween));
			duration = Math.Max(duration, at + tween.delay + tween.duration);
			return this;
		}

		internal override bool Apply(float time) {
			foreach (var part in parts) part.tween.Goto(time - part.at);
			return parts.All(p => p.tween.done);
		}
	}

	public class DOTween {
		internal static readonly List<Tween> active = new List<Tween>();
		private static DOTweenRunner runner;

		private static T Run<T>(T tween) where T : Tween {
			if (runner == null || GameObject.Find("[DOTween]") == null) {
				var gameObject = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(gameObject);
				active.Clear();
				runner = gameObject.AddComponent<DOTweenRunner>();
			}
			active.Add(tween);
			return tween;
		}

		public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration) => Run(new Tweener(getter, setter, endValue, duration));

		public static Sequence Sequence() => Run(new Sequence());
	}

	public class DOTweenRunner : MonoBehaviour {
		private void Update() {
			foreach (var tween in DOTween.active.ToList()) {
				if (!tween.killed) {
					tween.elapsed += Time.deltaTime;
					tween.Goto(tween.elapsed);
				}
				if (tween.killed || tween.done) DOTween.active.Remove(tween);
			}
		}
	}

	public static class TweenExtensions {
		public static T OnUpdate<T>(this T tween, Action action) where T : Tween { tween.onUpdate = action; return tween; }
		public static T OnComplete<T>(this T tween, Action action) where T : Tween { tween.onComplete = action; return tween; }
		public static T SetEase<T>(this T tween, Ease ease) where T : Tween { tween.ease = ease; return tween; }
		public static T SetDelay<T>(this T tween, float delay) where T : Tween { tween.delay = delay; return tween; }
		public static T SetRelative<T>(this T tween, bool relative) where T : Tween { tween.relative = relative; return tween; }

		public static void Kill(this Tween tween) {
			if (tween != null) tween.killed = true;
		}

		public static Tweener DOFade(this SpriteRenderer renderer, float alpha, float time) => DOTween.To(() => renderer.color.a, a => renderer.color = new Color(renderer.color.r, renderer.color.g, renderer.color.b, a), alpha, time);

		public static Tweener DOOrthoSize(this Camera camera, float size, float time) => DOTween.To(() => camera.orthographicSize, s => camera.orthographicSize = s, size, time);

		public static Tweener DOShakePosition(this Camera camera, float duration, float strength, int vibrato, float randomness, bool fadeOut) {
			var origin = new Vector3();
			return DOTween.To(() => { origin = camera.transform.position; return 0; }, p => camera.transform.position = p < 1 ? origin + new Vector3(UnityEngine.Random.Range(-strength, strength), UnityEngine.Random.Range(-strength, strength)) : origin, 1, duration);
		}
	}
}
