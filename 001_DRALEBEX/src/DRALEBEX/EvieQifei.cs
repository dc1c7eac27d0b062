/*
 * Builds a single release action, active from the start, that fires through KCommonShoot with id
 * 1001 and both flags true. A successful shot turns on the border, firing and fire-UI flags. A
 * failed one clears them and calls ResetActiveState on pointUp's mListBelong. Nothing in this file
 * clears the flags after a success, and no trigger table entries are set.
 */
#region [Using]


#endregion

namespace DRALEBEX {
	// 伊芙琳2技能：气飞
	public class EvieQifei {
    
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
            //技能图标
            status.SetSkillUiType(skillID, 1);

			SkillTriggerList triggerList = null;

			
            {
                KSkPointUpShoot pointUp = new KSkPointUpShoot();
                status.AddAction(skillID, idx, pointUp);

                triggerList = pointUp.mTriggerList;

                KCommonShoot shootHandler = KCommonShoot.Make(1001, true, true, null);

                // pointUp is captured, so mListBelong is read when the failure runs.
                shootHandler.mHandlerFail = delegate (KBaseSkillAction action, CmdSkillCtrl cmd) {
                    action.mSkillInfo.mFiring = false;			//开火
                    action.mSkillInfo.mFireStateUI = false;		//火力UI效果
                    action.mSkillInfo.UserInfo.ShowBorder = false;
                    pointUp.mListBelong.ResetActiveState();
                };

                shootHandler.mHandler = delegate (KBaseSkillAction action, CmdSkillCtrl cmd) {
                    action.mSkillInfo.UserInfo.ShowBorder = true;
                    action.mSkillInfo.mFireStateUI = true;		//火力UI效果
                    action.mSkillInfo.mFiring = true;			//开火
                };

				pointUp.mComHandler = shootHandler;

                pointUp.Active = true;
            }
        }
	}
}
