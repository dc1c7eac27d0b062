/*
 * Sets up a skill as four input actions on the status: a press action that starts active, then
 * hold, cancel and release actions that start inactive. Each action's trigger list switches
 * numeric codes on or off under its own first key. The release and cancel lists flip the same four
 * codes that the press list sets. A cancel clears the skill info's drag, fire, fire-UI and
 * direction flags and resets its skill state.
 */
using System;

namespace DRALEBEX
{
    public class EvieBingfengbao
	{
		/// <summary>
		/// Captures nothing and reaches all state through the action argument, so one static
		/// delegate serves every skill this class sets up.
		/// </summary>
		private static Action<KBaseSkillAction, CmdSkillCtrl> s_act = (act, cmd)=>
		{
			act.mSkillInfo.mIsDrag = false;
			act.mSkillInfo.mFiring = false;
			act.mSkillInfo.mFireStateUI = false;
			act.mSkillInfo.mSettingDir = false;
			act.mSkillInfo.ResetSkillState();
		};

		//技能:幻影暗箭--冰封暴:EvieBingfengbao
		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
		{
			status.SetSkillUiType(skillID, 2);

			SkillTriggerList triggerList = null;

			// 1PointDownShoot
			var pointDown = new KSkPointDownShoot();
			status.AddAction(skillID, idx, pointDown);

			triggerList = pointDown.mTriggerList;
			// Under key 0 this turns codes 4, 2 and 6 on and code 1 off; the hold list repeats
			// this pattern under key 2, while the cancel and release lists reverse it under keys 3
			// and 1.
			triggerList.Active(0, 4);
			triggerList.Deactive(0, 1);
			triggerList.Active(0, 2);
			triggerList.Active(0, 6);

			pointDown.mComHandler = KCommonCalDir.Make();
			pointDown.Active = true;

			// 2ContinueShoot
			var continueShoot = new KSkContinueShoot();
			status.AddAction(skillID, idx, continueShoot);

			triggerList = continueShoot.mTriggerList;
			triggerList.Active(2, 4);
			triggerList.Deactive(2, 1);
			triggerList.Active(2, 2);
			triggerList.Active(2, 6);

			continueShoot.mComDirHandler = KCommonSetDir.Make(false);
			continueShoot.Active = false;

			// 3Cancel
			var cancel = new KSkCancel(true);
			status.AddAction(skillID, idx, cancel);

			triggerList = cancel.mTriggerList;
			triggerList.Active(3, 1);
			triggerList.Deactive(3, 2);
			triggerList.Deactive(3, 4);
			triggerList.Deactive(3, 6);

			// Unlike EvieShanshuo's cancel, this delegate also calls ResetSkillState after
			// clearing the flags.
			Action<KBaseSkillAction, CmdSkillCtrl> action = s_act;
			cancel.mHandler = action;

			cancel.Active = false;

			// 4PointUpShoot
			var pointUp = new KSkPointUpShoot();
			status.AddAction(skillID, idx, pointUp);

			triggerList = pointUp.mTriggerList;
			triggerList.Deactive(1, 4);
			triggerList.Active(1, 1);
			triggerList.Deactive(1, 2);
			triggerList.Deactive(1, 6);

			// Release shoots through KDirShoot with id 1001; the same arguments are used by
			// GroghLeiDianFaZhang's single release action.
			pointUp.mComHandler = KDirShoot.Make(1001, false, false, true, true);
			pointUp.Active = false;
		}
	}
}
