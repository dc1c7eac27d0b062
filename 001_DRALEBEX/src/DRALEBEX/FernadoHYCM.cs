/*
 * Sets up a one-action skill: a release action, active from the start, whose KDirShootNew
 * component resets the skill info's state through its handler.
 */
using System;

namespace DRALEBEX
{
	public class FernadoHYCM
	{
		/// <summary>
		/// Reaches the skill info through the action argument, so the static delegate is shared by
		/// every skill using this class.
		/// </summary>
		private static Action<KBaseSkillAction, CmdSkillCtrl> KDirShootNew_act = (act, cmd)=>
		{
			act.mSkillInfo.ResetState();
		};

		//技能:锤击--重击:FernadoHYCM
		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
		{
			status.SetSkillUiType(skillID, 2);

			// 1PointUpShoot
			var skAction = new KSkPointUpShoot();
			status.AddAction(skillID, idx, skAction);

			var triggerList = skAction.mTriggerList;
			//PointUpShoot

			var KDirShootNew_1 = KDirShootNew.Make(1, false, true, true);
			Action<KBaseSkillAction, CmdSkillCtrl> KDirShootNew_action = KDirShootNew_act;
			KDirShootNew_1.mHandler = KDirShootNew_action;
			skAction.mComHandler = KDirShootNew_1;

			skAction.Active = true;
		}
	}
}
