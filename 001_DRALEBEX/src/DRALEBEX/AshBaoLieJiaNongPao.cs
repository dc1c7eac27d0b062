/*
 * Sets up a one-action skill: a single point-up action, active from the start, fires through a
 * direction shoot whose handler calls ResetState on the skill info.
 */
namespace DRALEBEX {
	using TBL;

	public class AshBaoLieJiaNongPao {

		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
			status.SetSkillUiType(skillID, SKILL_UI.CONTINUE_SHOOT_WITH_CANCEL_WITHOUT_BUTTON);

			var pointUp = new KSkPointUpShoot(); // 4
			status.AddAction(skillID, idx, pointUp);
			var triggerList = pointUp.mTriggerList;

			var dirShoot = KDirShoot.Make(1001, false, true, true, true, null);
			dirShoot.mHandler = (act, cmd) => {
				act.mSkillInfo.ResetState();
			};

			pointUp.mComHandler = dirShoot;
			pointUp.Active = true;
		}

	}
}
