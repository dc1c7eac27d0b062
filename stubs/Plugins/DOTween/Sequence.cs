// Stand-in for DOTween's DG.Tweening.Sequence: tweens and callbacks placed on one timeline and played as one tween.
using System.Collections.Generic;

namespace DG.Tweening
{
	public class Sequence : Tween
	{
		class Item
		{
			public float start;
			public Tween tween;
			public TweenCallback callback;
			public bool fired;
		}

		readonly List<Item> mItems = new List<Item>();
		int mLastLoop = -1;

		internal Sequence() : base(Ease.Linear)
		{
		}

		/// <summary>
		/// Places the tween at the end of the timeline.
		/// </summary>
		public Sequence Append(Tween t)
		{
			return Insert(mDuration, t);
		}

		/// <summary>
		/// Places the tween at a time on the timeline; it no longer plays by itself.
		/// </summary>
		public Sequence Insert(float atPosition, Tween t)
		{
			if (t == null || t.mKilled)
				return this;
			TweenManager.Remove(t);
			t.mOwner = this;
			if (t.mLoops < 0)
				t.mLoops = 1;
			Item item = new Item();
			item.start = atPosition;
			item.tween = t;
			mItems.Add(item);
			UpdateDuration();
			return this;
		}

		/// <summary>
		/// Calls back when the timeline reaches its current end.
		/// </summary>
		public Sequence AppendCallback(TweenCallback callback)
		{
			Item item = new Item();
			item.start = mDuration;
			item.callback = callback;
			mItems.Add(item);
			return this;
		}

		void UpdateDuration()
		{
			float end = 0f;
			for (int i = 0; i < mItems.Count; i++)
			{
				Item item = mItems[i];
				float itemEnd = item.start + (item.tween != null ? item.tween.FullDuration : 0f);
				if (itemEnd > end)
					end = itemEnd;
			}
			mDuration = end;
		}

		internal override void Begin()
		{
			UpdateDuration();
		}

		internal override void KillChildren()
		{
			for (int i = 0; i < mItems.Count; i++)
			{
				if (mItems[i].tween != null)
					mItems[i].tween.mKilled = true;
			}
		}

		internal override void Render(float time, int loopIndex)
		{
			if (loopIndex != mLastLoop)
			{
				mLastLoop = loopIndex;
				for (int i = 0; i < mItems.Count; i++)
				{
					mItems[i].fired = false;
					if (mItems[i].tween != null)
						mItems[i].tween.mCompleted = false;
				}
			}
			float at = mDuration <= 0f ? 0f : Progress(time) * mDuration;
			// Tweens not reached yet go back to their start, the earliest last, so that it wins.
			for (int i = mItems.Count - 1; i >= 0; i--)
			{
				Item item = mItems[i];
				if (item.tween != null && item.tween.mStarted && at < item.start)
					item.tween.Goto(0f);
			}
			// Then the reached ones, in timeline order: passed tweens show their end, the running ones their state.
			for (int i = 0; i < mItems.Count; i++)
			{
				Item item = mItems[i];
				if (at < item.start)
					continue;
				if (item.callback != null)
				{
					if (!item.fired)
					{
						item.fired = true;
						item.callback();
					}
					continue;
				}
				if (item.tween.Goto(at - item.start))
					item.tween.Complete();
				else
					item.tween.mCompleted = false;
			}
		}
	}
}
