/*
 * Sets up a one-action skill: a release action, active from the start, that shoots through
 * KDirShoot with id 1001.
 */
using System;

namespace DRALEBEX
{
	public class GroghLeiDianFaZhang
	{
		private static Action<KBaseSkillAction, CmdSkillCtrl> s_act  = (act, cmd)=>
		{
			act.mSkillInfo.ResetState();
		};

		//技能:灰雾·雷电法杖:GroghLeiDianFaZhang
		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
		{
			status.SetSkillUiType(skillID, 2);

			// 1PointUpShoot
			var skAction = new KSkPointUpShoot();
			status.AddAction(skillID, idx, skAction);

			var triggerList = skAction.mTriggerList;
			//PointUpShoot
			var com = KDirShoot.Make(1001, false, false, true, true);
			// The static delegate resets the skill info's state through the action it receives, so
			// it needs no captured data.
			com.mHandler = s_act;
			skAction.mComHandler = com;
			skAction.Active = true;
		}
	}
}
