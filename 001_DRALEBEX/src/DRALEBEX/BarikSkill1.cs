/*
 * Builds a press, hold and release skill with no cancel button in its UI type. Point-down,
 * continue-shoot, cancel and point-up are added in that order. Each edits its trigger list keyed
 * by its comment number (0, 2, 3, 1). Only point-down starts active, computing direction through
 * KCommonCalDir. Holding sets direction, and cancel clears every drag and firing flag and resets
 * skill state.
 */
namespace DRALEBEX{
	using System;
	using TBL;

	public class BarikSkill1 {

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

			pointDown.mComHandler = KCommonCalDir.Make();
			pointDown.Active = true;

			// This continue-shoot is constructed with a true argument, unlike the parameterless
			// ones in the other setups here.
			var continueShoot = new KSkContinueShoot(true); // 2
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

			// The release shot gets no success or failure handler in this setup.
			var dirShoot = KDirShoot.Make(1001, false, false, false, true);

			pointUp.mComHandler = dirShoot;
			pointUp.Active = false;
		}

	}
}
