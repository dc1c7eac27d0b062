/*
 * Builds a one-step skill: a single release action, active from the start, fires with KDirShootNew
 * using argument 1 and flags false, false, true, then calls ResetState after the shot so the skill
 * info starts fresh for the next use.
 */
#region [Using]


#endregion

namespace DRALEBEX {
	// 德罗高斯6技能：弹道射击
    public class DrogozSkill7 {

        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
			//技能图标
			status.SetSkillUiType (skillID, 2);

            KAnimAngleInfo animAngle = status.Parent.AngleInfo;

			{
				KSkPointUpShoot pointUp = new KSkPointUpShoot();
				status.AddAction(skillID, idx, pointUp);

				SkillTriggerList triggerList = pointUp.mTriggerList;

                KDirShootNew comHandler = KDirShootNew.Make(1, false, false, true);

                comHandler.mHandler = delegate (KBaseSkillAction act, CmdSkillCtrl cmd) {
                    act.mSkillInfo.ResetState();
                };

				pointUp.mComHandler = comHandler;

				pointUp.Active = true;
			}
        }
	}
}
