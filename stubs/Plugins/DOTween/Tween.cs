// Stand-in for DOTween's DG.Tweening.Tween: a timed animation with delay, loops, ease and completion callback, stepped by the frame loop.
using System;

namespace DG.Tweening
{
	public abstract class Tween
	{
		internal float mDelay;
		internal float mDuration;
		internal int mLoops = 1;
		internal LoopType mLoopType = LoopType.Restart;
		internal Ease mEase;
		internal bool mIndependentUpdate;
		internal object mTarget;
		internal TweenCallback mOnComplete;
		internal Sequence mOwner;
		internal bool mKilled;
		internal bool mStarted;
		internal bool mCompleted;
		internal float mPosition;

		protected Tween(Ease ease)
		{
			mEase = ease;
		}

		/// <summary>
		/// True from creation until the tween completes or is killed.
		/// </summary>
		public bool IsPlaying()
		{
			return !mKilled && !mCompleted;
		}

		/// <summary>
		/// Stops the tween; with complete it first jumps to its end and calls OnComplete.
		/// </summary>
		public void Kill(bool complete = false)
		{
			if (mKilled)
				return;
			if (complete && !mCompleted && mLoops >= 0)
			{
				Goto(FullDuration);
				Complete();
			}
			mKilled = true;
			KillChildren();
			TweenManager.Remove(this);
		}

		internal virtual void KillChildren()
		{
		}

		/// <summary>
		/// Delay plus every loop; infinite when loops is -1.
		/// </summary>
		internal float FullDuration
		{
			get { return mLoops < 0 ? float.PositiveInfinity : mDelay + mDuration * mLoops; }
		}

		/// <summary>
		/// Captures the start values, when the delay is over.
		/// </summary>
		internal virtual void Begin()
		{
		}

		/// <summary>
		/// Shows the state at elapsed time within one loop (0..duration); loopIndex counts the loops played.
		/// </summary>
		internal abstract void Render(float time, int loopIndex);

		/// <summary>
		/// Moves to a position on the whole timeline (delay, then the loops); returns true at the end.
		/// </summary>
		internal bool Goto(float position)
		{
			if (position < 0f)
				position = 0f;
			mPosition = position;
			if (position < mDelay && !mStarted)
				return false;
			if (!mStarted)
			{
				mStarted = true;
				Begin();
			}
			float t = position - mDelay;
			if (t < 0f)
				t = 0f;
			bool done;
			int loop;
			float loopTime;
			if (mDuration <= 0f)
			{
				done = mLoops >= 0;
				loop = mLoops > 0 ? mLoops - 1 : 0;
				loopTime = 0f;
			}
			else
			{
				loop = (int)(t / mDuration);
				loopTime = t - loop * mDuration;
				done = mLoops >= 0 && loop >= mLoops;
				if (done)
				{
					loop = mLoops - 1;
					loopTime = mDuration;
				}
			}
			bool backwards = mLoopType == LoopType.Yoyo && (loop & 1) == 1;
			Render(backwards ? mDuration - loopTime : loopTime, loop);
			return done;
		}

		internal void Complete()
		{
			if (mCompleted)
				return;
			mCompleted = true;
			if (mOnComplete != null)
				mOnComplete();
		}

		/// <summary>
		/// Eased progress (0..1) for elapsed time within one loop.
		/// </summary>
		internal float Progress(float time)
		{
			if (mDuration <= 0f)
				return 1f;
			float p = time / mDuration;
			if (p < 0f)
				p = 0f;
			else if (p > 1f)
				p = 1f;
			switch (mEase)
			{
				case Ease.OutQuad:
					return -p * (p - 2f);
				case Ease.InOutCubic:
					if (p < 0.5f)
						return 4f * p * p * p;
					float q = 2f * p - 2f;
					return 0.5f * q * q * q + 1f;
				default:
					return p;
			}
		}
	}
}
