/*
 * Registers one active point-up shoot action under the panel-and-drag UI type. Its KCommonShoot
 * handler clears the drag and fire-UI flags on the skill info.
 */
namespace DRALEBEX
{
	using System;
	using PID = KSkillID;
	using UnityEngine;

	public class MaeveWuYeJiangLin
	{
		/// <summary>
		/// Static and stateless, so every call to InitSkillLogic shares this one delegate.
		/// </summary>
		private static Action<KBaseSkillAction, CmdSkillCtrl> mComHandler =
			(act, cmd) =>
			{
				act.mSkillInfo.mIsDrag = false;
				act.mSkillInfo.mFireStateUI = false;
			};
		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
		{
			status.SetSkillUiType(skillID, (byte)SkillUiType.UiSkPanelAndDrag);
			SkillTriggerList tlist = null;
			KSkPointUpShoot pointUp = new KSkPointUpShoot();
			status.AddAction(skillID, idx, pointUp);

			tlist = pointUp.mTriggerList;

			KCommonShoot comShoot = KCommonShoot.Make(1001, false, true, null);
			comShoot.mHandler = mComHandler;
			pointUp.mComHandler = comShoot;
			pointUp.Active = true;
		}
	}
}
