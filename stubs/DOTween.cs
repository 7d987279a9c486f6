// Stand-in for the DOTween library (DG.Tweening): only the scale tween that the scripts call. It really
// tweens, stepped by the stand-in engine's frames, and goes with the scene like the scripts' routines.
using System;
using System.Collections;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease
	{
		OutBack
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return new Tweener(target, endValue, duration);
		}
	}

	public class Tweener
	{
		readonly Transform target;
		readonly float duration;
		Vector3 from, to;
		bool unscaled;

		internal Tweener(Transform target, Vector3 endValue, float duration)
		{
			this.target = target;
			this.duration = duration;
			from = target.localScale;
			to = endValue;
			Engine.StartRoutine(Run(), null, null);
		}

		/// <summary>
		/// Jumps to the end value at once and tweens back to the scale the target had.
		/// </summary>
		public Tweener From()
		{
			var start = to;
			to = from;
			from = target.localScale = start;
			return this;
		}

		/// <summary>
		/// True runs the tween on unscaled time, so it plays while timeScale is 0.
		/// </summary>
		public Tweener SetUpdate(bool isIndependentUpdate)
		{
			unscaled = isIndependentUpdate;
			return this;
		}

		/// <summary>
		/// OutBack, the one ease the scripts set, is the curve Run always uses.
		/// </summary>
		public Tweener SetEase(Ease ease)
		{
			return this;
		}

		IEnumerator Run()
		{
			for (float elapsed = 0; elapsed < duration; )
			{
				yield return null;
				elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
				float t = Math.Min(elapsed / duration, 1) - 1;
				target.localScale = Vector3.LerpUnclamped(from, to, t * t * (2.70158f * t + 1.70158f) + 1);
			}
		}
	}
}
