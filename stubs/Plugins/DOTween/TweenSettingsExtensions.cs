// Stand-in for DOTween's DG.Tweening.TweenSettingsExtensions: the chained settings of a tween.
namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			if (t != null)
				t.mOnComplete = action;
			return t;
		}

		/// <summary>
		/// Seconds to wait before the tween starts (and takes its start value).
		/// </summary>
		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			if (t != null && !t.mStarted)
				t.mDelay = delay;
			return t;
		}

		/// <summary>
		/// -1 loops for ever.
		/// </summary>
		public static T SetLoops<T>(this T t, int loops) where T : Tween
		{
			if (t != null && !t.mStarted)
				t.mLoops = loops == 0 ? 1 : loops;
			return t;
		}

		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			if (t != null && !t.mStarted)
			{
				t.mLoops = loops == 0 ? 1 : loops;
				t.mLoopType = loopType;
			}
			return t;
		}

		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			if (t != null)
				t.mEase = ease;
			return t;
		}

		/// <summary>
		/// With isIndependentUpdate the tween runs on unscaled time (it goes on while the game's time scale is 0).
		/// </summary>
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
		{
			if (t != null)
				t.mIndependentUpdate = isIndependentUpdate;
			return t;
		}
	}
}
