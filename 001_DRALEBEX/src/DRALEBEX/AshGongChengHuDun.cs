/*
 * Builds a press, hold and release skill from point-down, continue-shoot, cancel and point-up
 * actions, added in that order. Each action's trigger list is edited using the number from its
 * comment (0, 2, 3, 1) as the first argument. Only point-down starts active. Pressing and holding
 * both set direction through KCommonSetDir.Make(true). Cancel clears all drag and firing flags and
 * resets skill state. Release fires through KDirShootNew.Make(1, false, true, true).
 */
namespace DRALEBEX{
	using System;
	using TBL;

	public class AshGongChengHuDun {
		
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

			// Point-down and continue-shoot each get their own KCommonSetDir instance built with
			// the same argument.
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

			var dirShoot = KDirShootNew.Make(1, false, true, true);
		
			// On a successful release only the drag, UI and direction flags are cleared; mFiring
			// and skill state stay as they are.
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
