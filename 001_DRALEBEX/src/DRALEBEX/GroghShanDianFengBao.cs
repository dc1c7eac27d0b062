
/*
 * Sets up a one-action skill: a release action, active from the start, that shoots through
 * KCommonShootNew with id 1.
 */
namespace DRALEBEX
{
	public class GroghShanDianFengBao
	{
		//技能:灰雾·闪电风暴:GroghShanDianFengBao
		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
		{
			status.SetSkillUiType(skillID, 2);

			// 1PointUpShoot
			var skAction = new KSkPointUpShoot();
			status.AddAction(skillID, idx, skAction);

			//PointUpShoot

			skAction.mComHandler = KCommonShootNew.Make(1, false, true);

			skAction.Active = true;
		}
	}
}
