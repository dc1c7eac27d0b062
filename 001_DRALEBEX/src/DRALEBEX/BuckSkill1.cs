/*
 * Builds a one-step skill: a single release action, active from the start, hands the shot to a
 * KDirShoot made with id 1001.
 */
#region [Using]


#endregion

namespace DRALEBEX {
	// 巴克0技能：穿透近战攻击
    public class BuckSkill1 {

        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
            //技能图标
            status.SetSkillUiType(skillID, 2);
            //技能拥有的行为
            {
                KSkPointUpShoot pointUp = new KSkPointUpShoot();
                status.AddAction(skillID, idx, pointUp);

                SkillTriggerList triggerList = pointUp.mTriggerList;

				// 攻击：按朝向方向
                KDirShoot dirShoot = KDirShoot.Make(1001, false, true, true, true);

                // After the shot, ResetState returns the skill info to its reset state, since no
                // press or cancel action here does it.
                dirShoot.mHandler = delegate (KBaseSkillAction act, CmdSkillCtrl cmd) {
                    act.mSkillInfo.ResetState();
                };

                pointUp.mComHandler = dirShoot;

                pointUp.Active = true;
            }

        }
	}
}
