
/*
 * Registers one active release action that fires a KDirShoot and resets the skill's state from its
 * shot handler.
 */
namespace DRALEBEX
{
    public class KinessaSkill1
    {
        public KinessaSkill1() {
        }

        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
            status.SetSkillUiType(skillID, 2);
            // The variable named pointDown holds a KSkPointUpShoot.
            KSkPointUpShoot pointDown = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointDown);

            SkillTriggerList trigger = pointDown.mTriggerList;

            KDirShoot shootScript = KDirShoot.Make(1001, false, true, true, true);
            shootScript.mHandler = (act, cmd) => { 
				//释放完一次后重置技能
                act.mSkillInfo.ResetState();
            };
            pointDown.mComHandler = shootScript;
            pointDown.Active = true;
        }
    }
}
