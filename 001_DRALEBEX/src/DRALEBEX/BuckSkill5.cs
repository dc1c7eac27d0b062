/*
 * Builds a one-step skill: a single release action, active from the start, fires through
 * KCommonShootNew with argument 1; no success or failure handler is set.
 */
namespace DRALEBEX {
    // 巴克4技能：争夺战线
	public class BuckSkill5 {

        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
            //技能图标
            status.SetSkillUiType(skillID, 2);

            {
                KSkPointUpShoot action = new KSkPointUpShoot();
                status.AddAction(skillID, idx, action);

                action.Active = true;

                KCommonShoot shootAction = KCommonShootNew.Make(1, false, false);
				action.mComHandler = shootAction;
            }
            
        }
	}
}
