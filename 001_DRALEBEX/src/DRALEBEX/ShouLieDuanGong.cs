/*
 * Builds a one-step skill: a single release action, active from the start, fires with KDirShoot
 * using id 1001 and flags false, true, true, true.
 */
#region [Using]


#endregion

namespace DRALEBEX {
	// 炮台0技能：定向射击
    public class ShouLieDuanGong
    {
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            //技能图标
            status.SetSkillUiType(skillID, 2);
            //技能拥有的行为
            {
                KSkPointUpShoot pointUp = new KSkPointUpShoot();
                status.AddAction(skillID, idx, pointUp);

                SkillTriggerList triggerList = pointUp.mTriggerList;

                KDirShoot dirShoot = KDirShoot.Make(1001, false, true, true, true);

                // ResetState runs after every shot, since no press, cancel or stop action exists
                // here to reset the skill info.
                dirShoot.mHandler = delegate (KBaseSkillAction act, CmdSkillCtrl cmd) {
                    act.mSkillInfo.ResetState();
                };

                pointUp.mComHandler = dirShoot;

                pointUp.Active = true;
            }
        }
    }
}
