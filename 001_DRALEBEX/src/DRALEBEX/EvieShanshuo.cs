/*
 * Sets up a skill as four input actions: a press action that starts active and faces by
 * KCommonSelfFrontDir, then hold, cancel and release actions that start inactive. The release and
 * cancel lists reverse, under keys 1 and 3, the codes the press list sets under key 0. A cancel
 * clears the drag, fire, fire-UI and direction flags without resetting skill state.
 */
using System;

namespace DRALEBEX
{
	public class EvieShanshuo
	{
		/// <summary>
		/// Stateless delegate: everything is reached through the action argument, so one instance
		/// is shared by all calls.
		/// </summary>
		private static Action<KBaseSkillAction, CmdSkillCtrl> s_act = (act, cmd)=>
		{
			act.mSkillInfo.mIsDrag = false;
			act.mSkillInfo.mFiring = false;
            act.mSkillInfo.mFireStateUI = false;
			act.mSkillInfo.mSettingDir = false;
		};

		//技能:幻影暗箭--瞬射状态的逻辑:EvieShanshuo
		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
		{
			status.SetSkillUiType(skillID, 1);

			SkillTriggerList triggerList = null;

			// 1PointDownShoot
			var pointDown = new KSkPointDownShoot();
			status.AddAction(skillID, idx, pointDown);

			triggerList = pointDown.mTriggerList;
			// Turns codes 4, 2 and 6 on and code 1 off under key 0; the hold list repeats this
			// pattern under key 2.
			triggerList.Active(0, 4);
			triggerList.Deactive(0, 1);
			triggerList.Active(0, 2);
			triggerList.Active(0, 6);

			pointDown.mComHandler = KCommonSelfFrontDir.Make();
			pointDown.Active = true;

			// 2ContinueShoot
			var continueShoot = new KSkContinueShoot();
			status.AddAction(skillID, idx, continueShoot);

			triggerList = continueShoot.mTriggerList;
			triggerList.Active(2, 4);
			triggerList.Deactive(2, 1);
			triggerList.Active(2, 2);
			triggerList.Active(2, 6);

			continueShoot.mComDirHandler = KCommonSetDir.Make(true);
			continueShoot.Active = false;

			// 3Cancel
			var cancel = new KSkCancel(false);
			status.AddAction(skillID, idx, cancel);

			triggerList = cancel.mTriggerList;
			triggerList.Active(3, 1);
			triggerList.Deactive(3, 2);
			triggerList.Deactive(3, 4);
			triggerList.Deactive(3, 6);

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

			// Matches EvieCardShanshuo's press direction and cancel, but the release list here
			// turns on code 1 and the shoot's last flag is true.
			pointUp.mComHandler = KDirShoot.Make(1001, false, false, false, true);
			pointUp.Active = false;
		}
	}
}
