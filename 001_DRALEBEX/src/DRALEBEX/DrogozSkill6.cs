/*
 * Builds a one-step skill: a release action, active from the start, fires through KCommonShootNew
 * with argument 1. A successful shot only sets mFiring, and a failed one calls ResetSkillState.
 */
namespace DRALEBEX {
	// 德罗高斯5技能：渐近射击
	public class DrogozSkill6 {

		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
			//技能图标
			status.SetSkillUiType (skillID, 2);

            KSkPointUpShoot pointUp = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointUp);

            var handler = KCommonShootNew.Make(1, false, false);
            handler.mHandler = delegate (KBaseSkillAction act, CmdSkillCtrl cmd) {
                act.mSkillInfo.mFiring = true;
            };
            handler.mHandlerFail = delegate (KBaseSkillAction act, CmdSkillCtrl cmd) {
                act.mSkillInfo.ResetSkillState();
            };

            pointUp.mComHandler = handler;
            pointUp.Active = true;

        }

	}
}
