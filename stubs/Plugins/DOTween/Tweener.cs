// Stand-in for DOTween's DG.Tweening.Tweener: a tween of one value, which takes its start value when its delay is over.
using System;

namespace DG.Tweening
{
	public class Tweener : Tween
	{
		readonly Func<Action<float>> mBegin;
		Action<float> mApply;

		/// <summary>
		/// begin runs when the tween starts: it reads the start value and returns what sets the value
		/// for an eased progress (0 at the start, 1 at the end).
		/// </summary>
		internal Tweener(object target, float duration, Func<Action<float>> begin) : base(Ease.OutQuad)
		{
			mTarget = target;
			mDuration = duration;
			mBegin = begin;
		}

		internal override void Begin()
		{
			mApply = mBegin();
		}

		internal override void Render(float time, int loopIndex)
		{
			mApply(Progress(time));
		}
	}
}
