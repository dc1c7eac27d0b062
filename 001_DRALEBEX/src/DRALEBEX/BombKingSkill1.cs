/*
 * Registers one active point-up action that fires through KCommonShoot_MultiEntry.Make(1, 3,
 * false, true), whose handler calls ResetState on the skill info. The trigger list is read but
 * never edited.
 */
namespace DRALEBEX{
	using TBL;

	public class BombKingSkill1 {

		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
			status.SetSkillUiType(skillID, SKILL_UI.CONTINUE_SHOOT_WITH_CANCEL_WITHOUT_BUTTON);

			var pointUp = new KSkPointUpShoot(); // 4
			status.AddAction(skillID, idx, pointUp);

			var triggerList = pointUp.mTriggerList;

			var multiShoot = KCommonShoot_MultiEntry.Make(1, 3, false, true);
			multiShoot.mHandler = (act, cmd) => {
				act.mSkillInfo.ResetState();
			};

			pointUp.mComHandler = multiShoot;
			pointUp.Active = true;
		}
	}
}
