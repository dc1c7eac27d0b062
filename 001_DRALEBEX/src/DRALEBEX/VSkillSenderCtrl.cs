/*
 * Relays skill-stop events to the current SkillSenderBase. A KVSkillSender event with StopSkill
 * clears the skill control only when the handled button's skill matches the event's target.
 * UILogic caches SkillSenderBase.Current on first non-null access. IsInited turns true after the
 * first Update.
 */
using UnityEngine;

namespace DRALEBEX
{
	public class VSkillSenderCtrl : VComponent
	{
		public bool IsInited=false;

		private SkillSenderBase mSkillSender;

		public override void OnEventRecv(EventData ed)
		{
			// Events are ignored until a sender exists.
			if (UILogic == null)
				return;

			 KVSkillSender evt = ed as KVSkillSender;
			 if (evt != null)
			 {
				 if (evt.StopSkill == true)
				 {
					 SkillBtnLogic btn = UILogic.mCurHandleBtn;
					 if (btn != null && btn.SkillId == evt.TargetSkillId)
					 {
						 UILogic.ClearSkillCtrl();
					 }
				 }
			 }
		}

		protected override void Init()
		{
		}

		protected override void OnDispose()
		{
			base.OnDispose();

			mSkillSender = null;
		}

		public override void Release()
		{
			base.Release();
			Cache.VSkillSenderCtrlPool.Put(this);
		}

		public override void Update(float t)
		{
			base.Update(t);
			IsInited = true;
		}

		public SkillSenderBase UILogic
		{
			get
			{
				// Retried on each access while Current is null; cached once found.
				if (mSkillSender == null)
				{
					mSkillSender = SkillSenderBase.Current;
				}
				return mSkillSender;
			}
		}
	}
}
