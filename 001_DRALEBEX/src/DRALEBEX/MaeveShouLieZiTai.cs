/*
 * Configures the skill with the free-shoot UI type and a single point-up shoot action, enabled
 * from the start. Its KCommonShoot handler switches mIsDrag and mFireStateUI off.
 */
namespace DRALEBEX
{
	using System;
	using PID = KSkillID;
	using UnityEngine;

	public class MaeveShouLieZiTai
	{
		/// <summary>
		/// Leaves mFiring and mSettingDir alone and calls no reset method.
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

			KCommonShoot comShoot = KCommonShoot.Make(1001, true, true, null);
			comShoot.mHandler = mComHandler;
			pointUp.mComHandler = comShoot;
			pointUp.Active = true;
		}
	}
}
