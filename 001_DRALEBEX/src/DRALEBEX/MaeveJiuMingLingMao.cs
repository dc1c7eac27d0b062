/*
 * Gives the skill the free-shoot UI type and one active point-up shoot action. Its KCommonShoot
 * handler resets the drag and fire-UI flags on the skill info.
 */
namespace DRALEBEX
{
	using System;
	using PID = KSkillID;
	using UnityEngine;

	public class MaeveJiuMingLingMao
	{
		/// <summary>
		/// Works only on the mSkillInfo of the action passed in, not on any stored state, so
		/// sharing it across skills is harmless.
		/// </summary>
		private static Action<KBaseSkillAction, CmdSkillCtrl> mComHandler =
			(act, cmd) =>
			{
				act.mSkillInfo.mIsDrag = false;
				act.mSkillInfo.mFireStateUI = false;
			};
		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
		{
			status.SetSkillUiType(skillID, (byte)SkillUiType.UiFreeShoot);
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
