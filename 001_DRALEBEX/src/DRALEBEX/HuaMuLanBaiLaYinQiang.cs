
/*
 * Sets up a one-action skill: a release action, active from the start, that shoots through
 * KDirShoot with id 1001 and no handler.
 */
namespace DRALEBEX
{
	public class HuaMuLanBaiLaYinQiang
	{
		//技能:花木兰·摆拉引枪:HuaMuLanBaiLaYinQiang
		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
		{
			status.SetSkillUiType(skillID, 2);

			// 1PointUpShoot
			var skAction = new KSkPointUpShoot();
			status.AddAction(skillID, idx, skAction);

			//PointUpShoot
			var com = KDirShoot.Make(1001, true, true, false, false);
			skAction.mComHandler = com;
			skAction.Active = true;
		}
	}
}
