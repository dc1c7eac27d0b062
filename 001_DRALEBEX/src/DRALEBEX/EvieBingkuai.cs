/*
 * Builds a two-state skill from a release action, active from the start, and a stop-press action
 * that starts inactive. Release fires through KCommonShoot with id 1001, turning on the border,
 * firing and fire-UI flags; its trigger table switches id 5 on and 4 off under key 1. The
 * stop-press table does the reverse under key 0 and stops this skill ID through KCommonStop,
 * clearing the same three flags. A failed shot clears them too and calls ResetActiveState on
 * pointUp's mListBelong.
 */
#region [Using]


#endregion

namespace DRALEBEX {
	// 伊芙琳1技能：冰块
	public class EvieBingkuai {
    
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
            //技能图标
            status.SetSkillUiType(skillID, 1);

			SkillTriggerList triggerList = null;

            {
                KSkPointUpShoot pointUp = new KSkPointUpShoot();
                status.AddAction(skillID, idx, pointUp);

                triggerList = pointUp.mTriggerList;

                triggerList.Active(1, 5);
                triggerList.Deactive(1, 4);

                KCommonShoot shootHandler = KCommonShoot.Make(1001, true, true, null);

                // The delegate captures pointUp and reads mListBelong when the failure runs, not
                // when the delegate is created.
                shootHandler.mHandlerFail = delegate (KBaseSkillAction action, CmdSkillCtrl cmd) {
                    action.mSkillInfo.mFiring = false;			//开火
                    action.mSkillInfo.mFireStateUI = false;		//火力UI效果
                    action.mSkillInfo.UserInfo.ShowBorder = false;

                    pointUp.mListBelong.ResetActiveState ();
                };

                shootHandler.mHandler = delegate (KBaseSkillAction action, CmdSkillCtrl cmd) {
                    action.mSkillInfo.UserInfo.ShowBorder = true;
                    action.mSkillInfo.mFireStateUI = true;		//火力UI效果
                    action.mSkillInfo.mFiring = true;			//开火
                };

                pointUp.mComHandler = shootHandler;

                pointUp.Active = true;
            }

			// 按下
			{
                KSkPointDownStopShoot shootAction = new KSkPointDownStopShoot();
                status.AddAction(skillID, idx, shootAction);

                triggerList = shootAction.mTriggerList;

                // Turns id 4 back on and 5 off, the reverse of the release table above.
                triggerList.Active(0, 4);

                triggerList.Deactive(0, 5);

                KCommonStop comHandler = new KCommonStop();
				// Only this skill's own ID is stopped.
				comHandler.mStopSkills.Add(skillID);

                shootAction.mCommonStop = comHandler;

                comHandler.mHandler = delegate (KBaseSkillAction action, CmdSkillCtrl cmd) {
                    action.mSkillInfo.mFiring = false;			//开火
                    action.mSkillInfo.mFireStateUI = false;		//火力UI效果
                    action.mSkillInfo.UserInfo.ShowBorder = false;
                };

                shootAction.Active = false;
            }
        }
	}
}
