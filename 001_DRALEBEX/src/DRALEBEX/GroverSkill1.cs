
/*
 * Sets up a hold-to-fire skill with three actions. A press action starts active, while the hold
 * and release-stop actions start inactive. One KCommonShoot_MultiEntryFrame instance, made with 1
 * and 2, is the press action's shoot and update handler and the hold action's shoot handler.
 */
namespace DRALEBEX
{
	public class GroverSkill1
	{
		//技能:格洛弗技能1:GroverSkill1
		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
		{
			status.SetSkillUiType(skillID, 1);

			SkillTriggerList triggerList = null;

			// 1PointDownShoot
			var pointDown = new KSkPointDownShoot();
			status.AddAction(skillID, idx, pointDown);

			triggerList = pointDown.mTriggerList;
			triggerList.Active(0, 3);
			triggerList.Active(0, 2);

			// One instance fills all three slots, so anything set on it applies to press, update
			// and hold alike.
			var com = KCommonShoot_MultiEntryFrame.Make(1, 2);
			pointDown.mComHandler = com;
			pointDown.mUpdateHandler = com;
			pointDown.Active = true;

			// 2ContinueShoot
			var continueShoot = new KSkContinueShoot();
			status.AddAction(skillID, idx, continueShoot);

			triggerList = continueShoot.mTriggerList;
			triggerList.Active(2, 3);
			triggerList.Deactive(2, 1);

			continueShoot.mComHandler = com;
			continueShoot.Active = false;

			// 3PointUpStopShoot
			var upStop = new KSkPointUpStopShoot();
			status.AddAction(skillID, idx, upStop);

			triggerList = upStop.mTriggerList;
			// Under key 1 this reverses the press list, turning codes 3 and 2 off and code 1 on.
			triggerList.Deactive(1, 3);
			triggerList.Active(1, 1);
			triggerList.Deactive(1, 2);

			upStop.Active = false;
		}
	}
}
