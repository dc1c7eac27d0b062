/*
 * Registers one point-up action, active from the start, that fires through KCommonShootNew.Make(1,
 * true, false). Its handler sets mFiring on the skill info instead of resetting state.
 */
namespace DRALEBEX{
	using TBL;

	public class AshTongZhiXuanYan {
		
		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
			status.SetSkillUiType(skillID, SKILL_UI.CONTINUE_SHOOT_WITH_CANCEL_WITHOUT_BUTTON);

			SkillTriggerList triggerList = null;
			var pointUp = new KSkPointUpShoot(); // 4
			status.AddAction(skillID, idx, pointUp);
			triggerList = pointUp.mTriggerList;
		

			var commonShoot = KCommonShootNew.Make(1, true, false);
			commonShoot.mHandler = (action, cmd) => {
				action.mSkillInfo.mFiring = true;
			};

			pointUp.mComHandler = commonShoot;
			pointUp.Active = true;
		}

	}
}
