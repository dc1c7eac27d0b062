/*
 * Builds a one-step skill: a single release action, active from the start, fires through
 * KCommonShoot with id 1001 and a null fourth argument, with no handlers attached.
 */
namespace DRALEBEX {
	// 巴克2技能：超远攻击
    public class BuckSkill3 {

        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
			//技能图标
			status.SetSkillUiType (skillID, 1);

			SkillTriggerList triggerList = null;
			{
				KSkPointUpShoot pointUp = new KSkPointUpShoot ();
				status.AddAction (skillID, idx, pointUp);

				triggerList = pointUp.mTriggerList;

                pointUp.mComHandler = KCommonShoot.Make(1001, false, false, null);

                pointUp.Active = true;
            }
        }
	}
}
