/*
 * Sets up a one-action skill: a release action, active from the start, whose KCommonShootNew
 * component, made with id 100, sets the firing flag through its handler.
 */
using System;

namespace DRALEBEX
{
	public class GroverSkill5
	{
		/// <summary>
		/// The delegate works only through its action argument, so it holds no per-skill data and
		/// is shared as a static.
		/// </summary>
		private static Action<KBaseSkillAction, CmdSkillCtrl> KCommonShootNew_act = (act, cmd)=>
		{
			act.mSkillInfo.mFiring = true;
		};

		//技能:格洛弗技能5:GroverSkill5
		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
		{
			status.SetSkillUiType(skillID, 2);

			SkillTriggerList triggerList = null;

			// 1PointUpShoot
			var skAction = new KSkPointUpShoot();
			status.AddAction(skillID, idx, skAction);

			triggerList = skAction.mTriggerList;

			var KCommonShootNew_1 = KCommonShootNew.Make(100, true, false);
			Action<KBaseSkillAction, CmdSkillCtrl> KCommonShootNew_action = KCommonShootNew_act;
			KCommonShootNew_1.mHandler = KCommonShootNew_action;
			skAction.mComHandler = KCommonShootNew_1;
			skAction.Active = true;
		}
	}
}
