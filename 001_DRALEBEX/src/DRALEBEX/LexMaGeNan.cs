
/*
 * Registers one active release action whose KDirShoot resets the skill's state from its shot
 * handler.
 */
namespace DRALEBEX
{
    public class LexMaGeNan
    {
        public LexMaGeNan() {
        }

        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
            status.SetSkillUiType(skillID, 2);
            KSkPointUpShoot pointDown = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointDown);

            SkillTriggerList trigger = pointDown.mTriggerList;

            // This passes 1000 and false as the third argument, while MaeveLingRen and
            // KinessaSkill1 pass 1001 and true.
            KDirShoot shootScript = KDirShoot.Make(1000, false, false, true, true);
            shootScript.mHandler = (act, cmd) => { 
                // 释放完一次后重置技能
                act.mSkillInfo.ResetState();
            };
            pointDown.mComHandler = shootScript;
            pointDown.Active = true;
        }
    }
}
