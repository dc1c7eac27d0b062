/*
 * Builds a single release action, active from the start, that fires through KDirShootNew with
 * argument 1. On a successful shot its handler sets the firing and fire-UI flags and turns on the
 * user's border, and nothing in this file clears them again.
 */
#region [Using]


#endregion

namespace DRALEBEX {
    // 炮台3技能：弹头炸裂
	public class BaoLieSheJi {
    
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
            //技能图标
            status.SetSkillUiType(skillID, 1);

            {
                KSkPointUpShoot shootAction = new KSkPointUpShoot();
                status.AddAction(skillID, idx, shootAction);

                shootAction.Active = true;

                KDirShootNew comHandler = KDirShootNew.Make(1, false, false, false);

				shootAction.mComHandler = comHandler;

                comHandler.mHandler = delegate (KBaseSkillAction action, CmdSkillCtrl cmd) {

                    action.mSkillInfo.mFiring = true;			//开火
										action.mSkillInfo.mFireStateUI = true;		//火力UI效果

										action.mSkillInfo.UserInfo.ShowBorder = true;
                };
            }

        }
	}
}
