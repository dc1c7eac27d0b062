/*
 * Sets up a one-action skill: a release action, active from the start, that shoots through
 * KDirShoot with id 1001 and resets skill info state via its handler.
 */
using System;

namespace DRALEBEX
{
	public class HuaMuLanShenQingRuYan
	{
		private static Action<KBaseSkillAction, CmdSkillCtrl> s_act = (act, cmd)=>
		{
			act.mSkillInfo.ResetState();
		};

		//技能:花木兰·神情如言:HuaMuLanShenQingRuYan
		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
		{
			status.SetSkillUiType(skillID, 1);

			SkillTriggerList triggerList = null;

			// 1PointUpShoot
			var skAction = new KSkPointUpShoot();
			status.AddAction(skillID, idx, skAction);

			triggerList = skAction.mTriggerList;
			//PointUpShoot
			var com = KDirShoot.Make(1001, false, true, true, true);
			// The delegate reaches state only through its action argument, so the static instance
			// is shared across setups.
			com.mHandler = s_act;
			skAction.mComHandler = com;
			skAction.Active = true;
		}
	}
}
