/*
 * Builds a press, hold and release skill with a cancel button. Point-down, continue-shoot, cancel
 * and point-up are added in that order. Each edits its trigger list keyed by the number in its
 * comment (0, 2, 3, 1). Only point-down starts active, and it computes direction through
 * KCommonCalDir. Holding sets direction. Cancel clears drag and firing flags and resets skill
 * state.
 */
namespace DRALEBEX{
	using System;
	using TBL;

	public class BarikSkill4 {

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

			// Release uses KNoTargetCancelShoot with id 1001. Its handler calls ResetState, so a
			// release resets state in one call instead of clearing the flags one by one.
			var noTargetShoot = KNoTargetCancelShoot.Make(1001, false, true, null);
			noTargetShoot.mHandler = (act, cmd) => {
				act.mSkillInfo.ResetState();
			};

			pointUp.mComHandler = noTargetShoot;
			pointUp.Active = false;
		}

	}
}
