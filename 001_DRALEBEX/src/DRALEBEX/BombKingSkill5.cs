/*
 * Sets up three actions. The first is an active point-up that fires through
 * KCommonShootNew.Make(1, true, true). The other two, a point-down and a KSkPointUpShoot_2 that
 * fires KImmediateShootNew.Make(14), both start inactive. Point-down's trigger list disables 1 and
 * enables 8, keyed by 0.
 */
namespace DRALEBEX{
	using TBL;

	public class BombKingSkill5 {
		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
			status.SetSkillUiType(skillID, SKILL_UI.CONTINUE_SHOOT_WITH_CANCEL_WITHOUT_BUTTON);

			SkillTriggerList triggerList = null;

			var pointUp = new KSkPointUpShoot(); // 4
			status.AddAction(skillID, idx, pointUp);
			triggerList = pointUp.mTriggerList;
			triggerList.Deactive(1, 4);
			triggerList.Active(1, 1);

			var commonShoot = KCommonShootNew.Make(1, true, true);
			// The lambda captures the local pointUp. On a failed shot it calls ResetActiveState on
			// the list that owns the action.
			commonShoot.mHandlerFail = ((a, b) => {
				pointUp.mListBelong.ResetActiveState();
			});

			pointUp.mComHandler = commonShoot;
			pointUp.Active = true;

			var pointDown = new KSkPointDownShoot(); // 0
			status.AddAction(skillID, idx, pointDown);
			triggerList = pointDown.mTriggerList;
			triggerList.Deactive(0, 1);
			triggerList.Active(0, 8);
			pointDown.Active = false;

			var pointUp2 = new KSkPointUpShoot_2();
			status.AddAction(skillID, idx, pointUp2);
			pointUp2.mComHandler = KImmediateShootNew.Make(14);
			pointUp2.Active = false;
		}
	}
}
