/*
 * Registers one point-up action, active from the start, firing through KCommonShootNew.Make(1,
 * false, true) with no handler set.
 */
namespace DRALEBEX{
	using TBL;

	public class BombKingSkill2 {
		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
			status.SetSkillUiType(skillID, SKILL_UI.CONTINUE_SHOOT_WITH_CANCEL);

			var pointUp = new KSkPointUpShoot(); // 4
			status.AddAction(skillID, idx, pointUp);
			pointUp.Active = true;
			pointUp.mComHandler = KCommonShootNew.Make(1, false, true);
		}
	}
}
