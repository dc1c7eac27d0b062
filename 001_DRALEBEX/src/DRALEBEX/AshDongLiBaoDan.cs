/*
 * Builds a press, hold and release skill from four actions, added to the status in this order:
 * point-down, continue-shoot, cancel and point-up. Each action edits its own trigger list with
 * Active and Deactive calls whose first argument matches the number in the comment beside it (0,
 * 2, 3, 1). Only point-down starts active, and it computes direction through KCommonCalDir.
 * Holding sets direction through KCommonSetDir. Cancel clears the drag, firing, UI and direction
 * flags and resets skill state. Release fires KDirShoot with id 1001.
 */
namespace DRALEBEX{
	using System;
	using TBL;

	public class AshDongLiBaoDan {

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

			pointDown.mComHandler = KCommonCalDir.Make();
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

			var dirShoot = KDirShoot.Make(1001, false, true, true, true);

			// This handler keeps mFiring and skips ResetSkillState, so a release does less cleanup
			// than a cancel.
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
