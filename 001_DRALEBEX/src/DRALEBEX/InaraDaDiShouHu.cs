
/*
 * Sets UI type 1 and registers one release action, active at once, that fires through a plain
 * KCommonShoot with no match list and no handlers.
 */
namespace DRALEBEX
{
    public class InaraDaDiShouHu
    {
        public InaraDaDiShouHu() { }

        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, 1);
            SkillTriggerList trigger = null;

            // 初始技能
            KSkPointUpShoot pointUp = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointUp);

            // 条件激活
            trigger = pointUp.mTriggerList;

            // Passing null leaves the shoot with no match list.
            pointUp.mComHandler = KCommonShoot.Make (1001, false, false, null);

            pointUp.Active = true;
        }
    }
}
