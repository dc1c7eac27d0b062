/*
 * Builds a skill as four actions registered for this skill ID and slot: a press, a hold, a cancel
 * and a release. Only the press action starts active. Each action's trigger table switches ids on
 * or off under its own first key: press 0, release 1, hold 2, cancel 3. Press and hold set
 * direction through KCommonSetDir, and release fires through KDirShoot with id 1001.
 */
namespace DRALEBEX {
	// 炮台1技能：预判射击.double
	public class BaoLieJianShi {

		// 激活
		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
            //技能图标
            status.SetSkillUiType(skillID, 1);

			SkillTriggerList triggerList = null;

            // 按下
            {
				KSkPointDownShoot shootAction = new KSkPointDownShoot();
                status.AddAction(skillID, idx, shootAction);

                triggerList = shootAction.mTriggerList;

				// The press table turns on ids 4, 2 and 6 and turns off 1; the cancel and release
				// tables below set the mirror image.
				triggerList.Active(0, 4);

				triggerList.Deactive(0, 1);

				triggerList.Active(0, 2);
				triggerList.Active(0, 6);

                shootAction.mUpdateHandler = KCommonSetDir.Make(true);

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
				// useForceStop is true here, unlike the other cancels in these files.
				KSkCancel action = new KSkCancel(useForceStop:true);
				status.AddAction (skillID, idx, action);

				triggerList = action.mTriggerList;


				triggerList.Active (3, 1);
				triggerList.Deactive (3, 2);
				triggerList.Deactive (3, 4);
				triggerList.Deactive (3, 6);

				// Cancel clears the drag, firing, fire-UI and direction flags by hand rather than
				// calling a reset method.
				action.mHandler = delegate(KBaseSkillAction act, CmdSkillCtrl cmd)
				{
					act.mSkillInfo.mIsDrag = false;
					act.mSkillInfo.mFiring = false;
					act.mSkillInfo.mFireStateUI = false;
					act.mSkillInfo.mSettingDir = false;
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

                KDirShoot dirShootAction = KDirShoot.Make (1001, false, false, false, true);
				// Runs when the directional shot fails; unlike the cancel handler above, it leaves
				// mIsDrag as it is.
				dirShootAction.mHandlerFail = delegate(KBaseSkillAction act, CmdSkillCtrl cmd)
				{
					act.mSkillInfo.mFiring = false;
					act.mSkillInfo.mFireStateUI = false;
					act.mSkillInfo.mSettingDir = false;
				};

				shootAction.mComHandler = dirShootAction;

				shootAction.Active = false;
			}
		}
	}
}
