/*
 * Builds a press-hold-release skill from four actions: the press, active from the start, computes
 * a direction with KCommonCalDir; the hold keeps setting it with KCommonSetDir; release fires with
 * KDirShoot; cancel calls ResetSkillState. Hold, cancel and release start inactive, and the
 * trigger tables under keys 0 to 3 switch ids 1, 2, 4 and 6 between them.
 */
namespace DRALEBEX {
	// 巴克1技能：冲锋攻击
    public class BuckSkill2 {

		// 激活
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
			status.SetSkillUiType (skillID, 1);

			SkillTriggerList triggerList = null;

			// 按下
			{
				KSkPointDownShoot shootAction = new KSkPointDownShoot();
				status.AddAction(skillID, idx, shootAction);

				triggerList = shootAction.mTriggerList;

				// Press turns on ids 4, 2 and 6 and turns off 1; the cancel and release tables
				// below do the reverse.
				triggerList.Active(0, 4);

				triggerList.Deactive(0, 1);
				triggerList.Active(0, 2);
				triggerList.Active(0, 6);

                shootAction.mComHandler = KCommonCalDir.Make();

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
				// useForceStop is false here, unlike the turret skill that passes true, so the two
				// cancels differ in this flag.
				KSkCancel action = new KSkCancel(useForceStop:false);
				status.AddAction (skillID, idx, action);

				triggerList = action.mTriggerList;

				triggerList.Active (3, 1);

				triggerList.Deactive (3, 2);
				triggerList.Deactive (3, 4);
				triggerList.Deactive (3, 6);

				action.mHandler = delegate(KBaseSkillAction act, CmdSkillCtrl cmd)
				{
					// Cancel leaves flag clearing to ResetSkillState instead of setting each flag
					// by hand.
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

				// No success or failure handler is attached here, so this file changes no
				// skill-info state after the shot.
				shootAction.mComHandler = KDirShoot.Make(1001, false, false, true, true);

				shootAction.Active = false;
			}

        }
	}
}
