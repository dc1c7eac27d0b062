
/*
 * Sets up a one-action skill: a release action, active from the start, that shoots through
 * KCommonShootNew with id 1.
 */
namespace DRALEBEX
{
	public class GroghLingHunXingZou
	{
		//技能:灰雾·地狱抨击:GroghLingHunXingZou
		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
		{
			status.SetSkillUiType(skillID, 1);

			// 1PointUpShoot
			var skAction = new KSkPointUpShoot();
			status.AddAction(skillID, idx, skAction);

			//PointUpShoot

			skAction.mComHandler = KCommonShootNew.Make(1, false, true);

			skAction.Active = true;
		}
	}
}
