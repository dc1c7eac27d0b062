
/*
 * Registers one active release action that fires a KCommonShoot with no handlers; the trigger list
 * is read but given no rules.
 */
namespace DRALEBEX
{
    public class KinessaSkill5
    {
        public KinessaSkill5() {
        }

        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
            status.SetSkillUiType(skillID, 2);
            SkillTriggerList trigger = null;

			// 初始技能
            KSkPointUpShoot pointUp = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointUp);

			// 条件激活
            trigger = pointUp.mTriggerList;

            // Make is called with three arguments here, with no match list.
            KCommonShoot shoot = KCommonShoot.Make(1001, false, true); 
            pointUp.mComHandler = shoot;
            pointUp.Active = true;
        }
    }
}
