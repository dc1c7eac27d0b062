/*
 * Registers one point-up shoot action for the skill under the free-shoot UI type. Its KCommonShoot
 * handler clears the skill info's mIsDrag and mFireStateUI flags.
 */
namespace DRALEBEX
{
	using System;
	using PID = KSkillID;
	using UnityEngine;

	public class MaeveDaoShan
	{
		/// <summary>
		/// The delegate is static and keeps no per-skill state, so one instance serves every skill
		/// this class sets up.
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

			KCommonShoot comShoot = KCommonShoot.Make(1001, false, false, null);
			comShoot.mHandler = mComHandler;
			pointUp.mComHandler = comShoot;
			pointUp.Active = true;
		}
	}
}
