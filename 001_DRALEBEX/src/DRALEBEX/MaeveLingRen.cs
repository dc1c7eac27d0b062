
/*
 * Registers one active release action whose KDirShoot resets the skill's state from its shot
 * handler, using the same Make arguments as KinessaSkill1.
 */
namespace DRALEBEX
{
    public class MaeveLingRen
    {
        public MaeveLingRen() {
        }

        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
            status.SetSkillUiType(skillID, 2);
            KSkPointUpShoot pointDown = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointDown);

            // The trigger list is fetched but given no rules.
            SkillTriggerList trigger = pointDown.mTriggerList;

            KDirShoot shootScript = KDirShoot.Make(1001, false, true, true, true);
            shootScript.mHandler = (act, cmd) => { 
				// 释放完一次后重置技能
                act.mSkillInfo.ResetState();
            };
            pointDown.mComHandler = shootScript;
            pointDown.Active = true;
        }
    }
}
