/*
 * Builds a one-step skill: a single release action, active from the start, fires through
 * KCommonShoot with id 1001 and a list holding one value, 68, passed as the fourth argument.
 */
using System.Collections.Generic;

namespace DRALEBEX {
	// 德罗高斯4技能：骑兵袭扰
	public class DrogozSkill5 {

		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
			//技能图标
			status.SetSkillUiType (skillID, 2);

			{
				KSkPointUpShoot pointUp = new KSkPointUpShoot();
				status.AddAction(skillID, idx, pointUp);

				List<int> move = new List<int> ();
				move.Add (68);//可以在霸体状态下移动

                KCommonShoot comHandler = KCommonShoot.Make(1001, false, true, move);

                pointUp.mComHandler = comHandler;

				pointUp.Active = true;
			}
		}

	}
}
