/*
 * Builds a press-hold-release skill from four actions. The press, active from the start, takes its
 * direction from KCommonSelfFrontDir; the hold keeps setting direction with KCommonSetDir. Cancel
 * clears the drag, firing, fire-UI and direction flags and calls ResetSkillState; release fires
 * with KDirShoot and a group list. Hold, cancel and release start inactive, and their trigger
 * tables under keys 0 to 3 switch ids 1, 2, 4 and 6 between them.
 */
using System.Collections.Generic;

namespace DRALEBEX {
	// 舰船1技能：接近后转射击
    public class TengFanShanBi {

		// 激活
		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
			//技能图标
			status.SetSkillUiType (skillID, 1);

			SkillTriggerList triggerList = null;

			// 按下
			{
				KSkPointDownShoot shootAction = new KSkPointDownShoot();
				status.AddAction(skillID, idx, shootAction);

				triggerList = shootAction.mTriggerList;

				// Press turns on ids 4, 2 and 6 and turns off 1; the cancel and release tables
				// below reverse this.
				triggerList.Active(0, 4);

				triggerList.Deactive(0, 1);

				triggerList.Active(0, 2);
				triggerList.Active(0, 6);

                shootAction.mComHandler = KCommonSelfFrontDir.Make();

                shootAction.Active = true;
			}


			// 持续
			{
				KSkContinueShoot msgAction = new KSkContinueShoot();
				status.AddAction(skillID, idx, msgAction);

				triggerList = msgAction.mTriggerList;

				triggerList.Active(2, 4);

				triggerList.Deactive(2, 1);

				triggerList.Active(2, 2);
				triggerList.Active(2, 6);

				msgAction.mComDirHandler = KCommonSetDir.Make(true);

				msgAction.Active = false;
			}

			// 取消
			{
				KSkCancel action = new KSkCancel(useForceStop:false);
				status.AddAction (skillID, idx, action);

				triggerList = action.mTriggerList;

				triggerList.Active (3, 1);

				triggerList.Deactive (3, 2);
				triggerList.Deactive (3, 4);
				triggerList.Deactive (3, 6);

				action.mHandler = delegate(KBaseSkillAction act, CmdSkillCtrl cmd)
				{
					act.mSkillInfo.mIsDrag = false;
					act.mSkillInfo.mFiring = false;
					act.mSkillInfo.mFireStateUI = false;
					act.mSkillInfo.mSettingDir = false;
					act.mSkillInfo.ResetSkillState();
				};

				action.Active = false;
			}


			// 放开
			{
				KSkPointUpShoot shootAction = new KSkPointUpShoot();
				status.AddAction(skillID, idx, shootAction);

				triggerList = shootAction.mTriggerList;

				triggerList.Deactive (1, 4);

				triggerList.Active (1, 1);

				triggerList.Deactive (1, 2);
				triggerList.Deactive (1, 6);

						// Value 37 goes in as the sixth argument of KDirShoot.Make, the only call
						// in these files that passes one.
						List<int> groups = new List<int> ();
						groups.Add (37);//霸体

                KDirShoot comHandler = KDirShoot.Make (1001, false, true, false, true, groups);

				shootAction.mComHandler = comHandler;

				shootAction.Active = false;
			}
		}
	}
}
