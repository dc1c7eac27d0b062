/*
 * Sets the skill to the free-shoot UI type and adds a single point-up shoot action that starts
 * active. Its KCommonShoot handler turns off mIsDrag and mFireStateUI.
 */
namespace DRALEBEX
{
	using System;
	using PID = KSkillID;
	using UnityEngine;

	public class MaeveFeiPu
	{
		/// <summary>
		/// Touches only those two flags and leaves firing state and direction setting as they were.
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

			KCommonShoot comShoot = KCommonShoot.Make(1001, true, false, null);
			comShoot.mHandler = mComHandler;
			pointUp.mComHandler = comShoot;
			pointUp.Active = true;
		}
	}
}
