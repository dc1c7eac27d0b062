/*
 * Builds a one-step skill: a single release action, active from the start, fires with KDirShoot
 * using id 1001 and flags false, false, true, true.
 */
namespace DRALEBEX {
	// 德罗高斯0技能：点击射击
    public class DrogozSkill1 {

		// 激活
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
			//技能图标
			status.SetSkillUiType (skillID, 2);

            KAnimAngleInfo animAngle = status.Parent.AngleInfo;

			SkillTriggerList triggerList = null;
			{
				KSkPointUpShoot pointUp = new KSkPointUpShoot ();
				status.AddAction (skillID, idx, pointUp);

				triggerList = pointUp.mTriggerList;

                KDirShoot dirShoot = KDirShoot.Make(1001, false, false, true, true);

                // Each shot ends with ResetState, since there is no press, cancel or stop action
                // in this skill to reset the skill info.
                dirShoot.mHandler = delegate (KBaseSkillAction act, CmdSkillCtrl cmd) {
                    act.mSkillInfo.ResetState();
                };

                pointUp.mComHandler = dirShoot;

                pointUp.Active = true;
            }

        }
	}

}
