/*
 * Builds a single release action, active from the start, that fires through KDirShootNew with
 * argument 1 and all three flags false; no handler is attached, so this file leaves the skill info
 * unchanged.
 */
#region [Using]


#endregion

namespace DRALEBEX {
	// 炮台2技能：驱逐射击
    public class QuZhuSheJi {
    
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
            //技能图标
            status.SetSkillUiType(skillID, 1);

            {
                KSkPointUpShoot shootAction = new KSkPointUpShoot();
                status.AddAction(skillID, idx, shootAction);
                
                shootAction.Active = true;

                KDirShootNew comHandler = KDirShootNew.Make (1, false, false, false);

				shootAction.mComHandler = comHandler;
			}
        
        }
	}
}
