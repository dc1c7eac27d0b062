
/*
 * Sets up a one-action skill: a release action, active from the start, that shoots through
 * KCommonShoot with id 1001 and sets no trigger codes.
 */
namespace DRALEBEX
{
	public class FernadoBuxiu
	{

		//技能:锤击--步袭:FernadoBuxiu
		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
		{
			status.SetSkillUiType(skillID, 2);

			SkillTriggerList triggerList = null;

			// 1PointUpShoot
			var skAction = new KSkPointUpShoot();
			status.AddAction(skillID, idx, skAction);

			triggerList = skAction.mTriggerList;
			//PointUpShoot
			skAction.mComHandler = KCommonShoot.Make(1001, false, true);

			skAction.Active = true;
		}
	}
}
