// Stand-in for DOTween (DG.Tweening): a local move along y over game time, stepped each frame by the player,
// and a callback when it ends.
using System;
using UnityEngine;

namespace DG.Tweening {

	public delegate void TweenCallback();

	public class Tweener {
		private readonly Transform target;
		private readonly float from, to, duration;
		private readonly bool snapping;
		private float elapsed;
		private TweenCallback onComplete;

		internal Tweener(Transform target, float to, float duration, bool snapping) {
			this.target = target;
			from = target.localPosition.y;
			this.to = to;
			this.duration = duration;
			this.snapping = snapping;
		}

		public Tweener OnComplete(TweenCallback action) {
			onComplete = action;
			return this;
		}

		// One frame of the move; true once it has ended or its target is gone.
		internal bool Step() {
			if (!target) return true;
			elapsed += Time.deltaTime;
			float y = from + (to - from) * Mathf.Clamp01(elapsed / duration);
			target.localPosition.y = snapping ? (float)Math.Round(y) : y;
			if (elapsed < duration) return false;
			onComplete?.Invoke();
			return true;
		}
	}

	public static class ShortcutExtensions {
		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping) {
			var tween = new Tweener(target, endValue, duration, snapping);
			Player.tweens.Add(tween.Step);
			return tween;
		}
	}
}
