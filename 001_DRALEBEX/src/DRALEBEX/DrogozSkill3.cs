/*
 * Builds a one-step skill: a single release action, active from the start, fires with KDirShoot
 * using id 1001 and flags false, false, true, true, and calls ResetState after the shot so each
 * use starts from the reset skill info.
 */
namespace DRALEBEX {
	// 德罗高斯2技能：热能导弹
	public class DrogozSkill3 {
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
			//技能图标
			status.SetSkillUiType (skillID, 1);

			{
				KSkPointUpShoot pointUp = new KSkPointUpShoot();
				status.AddAction(skillID, idx, pointUp);

				SkillTriggerList triggerList = pointUp.mTriggerList;

                KDirShoot dirShoot = KDirShoot.Make(1001, false, false, true, true);

                dirShoot.mHandler = delegate (KBaseSkillAction act, CmdSkillCtrl cmd) {
                    act.mSkillInfo.ResetState();
                };

                pointUp.mComHandler = dirShoot;

                pointUp.Active = true;
            }

        }


	}

}
