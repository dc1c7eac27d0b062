// Stand-in for DOTween's DG.Tweening.ShortcutExtensions: tweens of a Transform's scale, position and rotation and of a graphic's alpha, made from the object they move.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		static Tweener Play(object target, float duration, Func<Action<float>> begin)
		{
			Tweener t = new Tweener(target, duration, begin);
			TweenManager.Add(t);
			return t;
		}

		static Vector3 Lerp(Vector3 from, Vector3 to, float p, bool snapping)
		{
			return Snap(Vector3.LerpUnclamped(from, to, p), snapping);
		}

		static Vector3 Snap(Vector3 v, bool snapping)
		{
			if (snapping)
				v = new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z));
			return v;
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return Play(target, duration, () =>
			{
				Vector3 from = target.localScale;
				return p => target.localScale = Lerp(from, endValue, p, false);
			});
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
		}

		public static Tweener DOScaleY(this Component target, float endValue, float duration)
		{
			return Play(target, duration, () =>
			{
				Transform tr = target.transform;
				float from = tr.localScale.y;
				return p =>
				{
					Vector3 s = tr.localScale;
					s.y = Mathf.LerpUnclamped(from, endValue, p);
					tr.localScale = s;
				};
			});
		}

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Play(target, duration, () =>
			{
				Vector3 from = target.position;
				return p => target.position = Lerp(from, endValue, p, snapping);
			});
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Play(target, duration, () =>
			{
				Vector3 from = target.localPosition;
				return p => target.localPosition = Lerp(from, endValue, p, snapping);
			});
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Play(target, duration, () =>
			{
				float from = target.localPosition.x;
				return p =>
				{
					Vector3 v = target.localPosition;
					v.x = Mathf.LerpUnclamped(from, endValue, p);
					if (snapping)
						v.x = Mathf.Round(v.x);
					target.localPosition = v;
				};
			});
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Play(target, duration, () =>
			{
				float from = target.localPosition.y;
				return p =>
				{
					Vector3 v = target.localPosition;
					v.y = Mathf.LerpUnclamped(from, endValue, p);
					if (snapping)
						v.y = Mathf.Round(v.y);
					target.localPosition = v;
				};
			});
		}

		/// <summary>
		/// Turns the local Euler angles to endValue: Fast by the shortest way on each axis, FastBeyond360 through the whole difference.
		/// </summary>
		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			Tweener t = Play(target, duration, () =>
			{
				Vector3 from = target.localEulerAngles;
				Vector3 to = endValue;
				if (mode == RotateMode.Fast)
					to = new Vector3(from.x + Mathf.DeltaAngle(from.x, endValue.x), from.y + Mathf.DeltaAngle(from.y, endValue.y), from.z + Mathf.DeltaAngle(from.z, endValue.z));
				return p => target.localEulerAngles = Vector3.LerpUnclamped(from, to, p);
			});
			return t;
		}

		/// <summary>
		/// Shakes the position around where it was, vibrato times a second, each shake turning by about 180 degrees
		/// (give or take randomness) from the last; with fadeOut the shakes shrink to nothing. Ends where it started.
		/// </summary>
		public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
		{
			Tweener t = Play(target, duration, () =>
			{
				Vector3 from = target.position;
				int count = Math.Max(2, (int)(vibrato * duration));
				Vector3[] points = new Vector3[count + 1];
				System.Random rnd = new System.Random();
				float angle = (float)(rnd.NextDouble() * 360.0);
				for (int i = 1; i < count; i++)
				{
					float amount = fadeOut ? 1f - (float)i / count : 1f;
					float rad = angle * Mathf.Deg2Rad;
					points[i] = new Vector3(Mathf.Cos(rad) * strength.x, Mathf.Sin(rad) * strength.y, Mathf.Sin(rad) * strength.z) * amount;
					angle += 180f + (float)(rnd.NextDouble() * 2.0 - 1.0) * randomness;
				}
				return p =>
				{
					float at = Mathf.Clamp01(p) * count;
					int i = Math.Min((int)at, count - 1);
					Vector3 offset = Vector3.LerpUnclamped(points[i], points[i + 1], at - i);
					target.position = Snap(from + offset, snapping);
				};
			});
			t.mEase = Ease.Linear;
			return t;
		}

		/// <summary>
		/// Fades the graphic's colour alpha to value.
		/// </summary>
		public static Tweener DOFade(this Graphic target, float value, float duration)
		{
			return Play(target, duration, () =>
			{
				float from = target.color.a;
				return p =>
				{
					Color c = target.color;
					c.a = Mathf.LerpUnclamped(from, value, p);
					target.color = c;
				};
			});
		}

		/// <summary>
		/// Fades the group's alpha to value.
		/// </summary>
		public static Tweener DOFade(this CanvasGroup target, float value, float duration)
		{
			return Play(target, duration, () =>
			{
				float from = target.alpha;
				return p => target.alpha = Mathf.LerpUnclamped(from, value, p);
			});
		}

		/// <summary>
		/// Kills the tweens made from this object; with complete they first jump to their end.
		/// </summary>
		public static int DOKill(this Component target, bool complete = false)
		{
			return DOTween.Kill(target, complete);
		}
	}
}
