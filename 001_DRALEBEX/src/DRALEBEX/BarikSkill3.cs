/*
 * Builds a press, hold and release skill whose UI type has no cancel button. Point-down,
 * continue-shoot, cancel and point-up are added in that order. Each action's trigger list is
 * edited using its comment number (0, 2, 3, 1). Only point-down starts active. Pressing and
 * holding both set direction through KCommonSetDir.Make(true), so no separate direction
 * calculation runs on press. Cancel clears every drag and firing flag and resets skill state.
 */
namespace DRALEBEX{
	using System;
	using TBL;

	public class BarikSkill3 {

		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
			status.SetSkillUiType(skillID, SKILL_UI.CONTINUE_SHOOT_WITH_CANCEL_WITHOUT_BUTTON);

			SkillTriggerList triggerList = null;
			var pointDown = new KSkPointDownShoot();  // 0 
			status.AddAction(skillID, idx, pointDown);
			triggerList = pointDown.mTriggerList;
			triggerList.Active(0, 4);
			triggerList.Deactive(0, 1);
			triggerList.Active(0, 2);
			triggerList.Active(0, 6);

			var setDir = KCommonSetDir.Make(true);

			pointDown.mComHandler = setDir;
			pointDown.Active = true;

			var continueShoot = new KSkContinueShoot(); // 2
			status.AddAction(skillID, idx, continueShoot);
			triggerList = continueShoot.mTriggerList;
			triggerList.Active(2, 4);
			triggerList.Deactive(2, 1);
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

			// Release fires through KDirShootNew.Make(1, false, true, true) rather than the
			// 1001-id KDirShoot.
			var dirShoot = KDirShootNew.Make(1, false, true, true);

			// Success clears only the drag, UI and direction flags, leaving mFiring and skill
			// state for other actions to reset.
			Action<KBaseSkillAction, CmdSkillCtrl> clear = (act, cmd) => {
				act.mSkillInfo.mIsDrag = false;
				act.mSkillInfo.mFireStateUI = false;
				act.mSkillInfo.mSettingDir = false;
			};
			dirShoot.mHandler = clear;

			pointUp.mComHandler = dirShoot;
			pointUp.Active = false;
		}

	}
}
