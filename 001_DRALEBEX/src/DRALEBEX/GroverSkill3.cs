/*
 * Sets up a one-action skill: a release action, active from the start, whose KCommonShootNew
 * component, made with id 1, sets the skill info's firing flag through its handler.
 */
using System;

namespace DRALEBEX
{
	public class GroverSkill3
	{
		/// <summary>
		/// Reaches the skill info through the action argument, so one static delegate serves every
		/// skill using this class.
		/// </summary>
		private static Action<KBaseSkillAction, CmdSkillCtrl> KCommonShootNew_act = (act, cmd)=>
		{
			act.mSkillInfo.mFiring = true;
		};

		//技能:格洛弗技能3:GroverSkill3
		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
		{
			status.SetSkillUiType(skillID, 1);

			SkillTriggerList triggerList = null;

			// 1PointUpShoot
			var skAction = new KSkPointUpShoot();
			status.AddAction(skillID, idx, skAction);

			triggerList = skAction.mTriggerList;

			var KCommonShootNew_1 = KCommonShootNew.Make(1, true, false);
			Action<KBaseSkillAction, CmdSkillCtrl> KCommonShootNew_action = KCommonShootNew_act;
			KCommonShootNew_1.mHandler = KCommonShootNew_action;
			skAction.mComHandler = KCommonShootNew_1;
			skAction.Active = true;
		}
	}
}
