/*
 * Builds a press, hold and release skill from point-down, continue-shoot, cancel and point-up
 * actions, added in that order. Each edits its trigger list keyed by the number in its comment (0,
 * 2, 3, 1). Only point-down starts active. Point-down has no command handler here. Release fires
 * KDirShoot with id 1001. A failed release reuses the cancel cleanup, while a successful one
 * clears only the drag, UI and direction flags.
 */
namespace DRALEBEX{
	using System;
	using TBL;

	public class BombKingSkill4 {

		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
			status.SetSkillUiType(skillID, SKILL_UI.CONTINUE_SHOOT_WITH_CANCEL);

			SkillTriggerList triggerList = null;
			var pointDown = new KSkPointDownShoot();  // 0 
			status.AddAction(skillID, idx, pointDown);
			triggerList = pointDown.mTriggerList;
			triggerList.Active(0, 4);
			triggerList.Deactive(0, 1);
			triggerList.Active(0, 2);
			triggerList.Active(0, 6);
			// No mComHandler is assigned, so pressing computes or sets no direction in this setup.
			pointDown.Active = true;

			var continueShoot = new KSkContinueShoot(); // 2
			status.AddAction(skillID, idx, continueShoot);
			triggerList = continueShoot.mTriggerList;
			// This continue-shoot list only gets Active calls, for 4, 2 and 6, with no Deactive
			// call.
			triggerList.Active(2, 4);
			triggerList.Active(2, 2);
			triggerList.Active(2, 6);
			continueShoot.mComDirHandler = KCommonSetDir.Make(true);
			continueShoot.Active = false;

			var cancel = new KSkCancel(true); // 3
			status.AddAction(skillID, idx, cancel);
			triggerList = cancel.mTriggerList;
			triggerList.Active(3, 1);
			triggerList.Deactive(3, 2);
			triggerList.Deactive(3, 4);
			triggerList.Deactive(3, 6);

			Action<KBaseSkillAction, CmdSkillCtrl> clearDrag = (act, cmd) => {
				act.mSkillInfo.mIsDrag = false;
				act.mSkillInfo.mFiring = false;
				act.mSkillInfo.mFireStateUI = false;
				act.mSkillInfo.mSettingDir = false;
				act.mSkillInfo.ResetSkillState();
			};
			cancel.mHandler = clearDrag;
			cancel.Active = false;

			var pointUp = new KSkPointUpShoot(); // 1
			status.AddAction(skillID, idx, pointUp);
			triggerList = pointUp.mTriggerList;
			triggerList.Deactive(1, 4);
			triggerList.Active(1, 1);
			triggerList.Deactive(1, 2);
			triggerList.Deactive(1, 6);

			var dirShoot = KDirShoot.Make(1001, false, true, true, true, null);

			Action<KBaseSkillAction, CmdSkillCtrl> clear = (act, cmd) => {
				act.mSkillInfo.mIsDrag = false;
				act.mSkillInfo.mFireStateUI = false;
				act.mSkillInfo.mSettingDir = false;
			};
			// The same clearDrag delegate serves cancel and a failed release, so changing it
			// changes both.
			dirShoot.mHandlerFail = clearDrag;
			dirShoot.mHandler = clear;

			pointUp.mComHandler = dirShoot;
			pointUp.Active = false;
		}

	}
}
