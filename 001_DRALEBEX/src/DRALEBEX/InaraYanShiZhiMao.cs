

/*
 * Registers one active release action whose KDirShoot resets the skill's state from its shot
 * handler.
 */
namespace DRALEBEX
{
    public class InaraYanShiZhiMao
    {
        public InaraYanShiZhiMao() {
        }

        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
            status.SetSkillUiType(skillID, 2);

            KSkPointUpShoot pointUp = new KSkPointUpShoot ();
            status.AddAction (skillID, idx, pointUp);

            // get trigger
            SkillTriggerList trigger = pointUp.mTriggerList;

            // Make receives a null match list and four flags, and only the reset handler is
            // attached.
            KDirShoot shoot = KDirShoot.Make(1001, false, false, true, true, null);
            shoot.mHandler = (act, cmd) => {
                // 释放完一次后重置技能
                act.mSkillInfo.ResetState();
            };
            pointUp.mComHandler = shoot;

            pointUp.Active = true;
        }
    }
}
