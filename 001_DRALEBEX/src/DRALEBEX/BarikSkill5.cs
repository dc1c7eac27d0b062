/*
 * Registers one point-up action, active from the start, firing through KCommonShootNew.Make(1,
 * false, false) with no handler attached.
 */
namespace DRALEBEX{
	using TBL;

	public class BarikSkill5 {
		
		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
			status.SetSkillUiType(skillID, SKILL_UI.CONTINUE_SHOOT_WITH_CANCEL_WITHOUT_BUTTON);

			var pointUp = new KSkPointUpShoot(); // 4
			status.AddAction(skillID, idx, pointUp);
			pointUp.Active = true;
			pointUp.mComHandler = KCommonShootNew.Make(1, false, false);
		}

	}
}
