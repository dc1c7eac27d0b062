/*
 * Registers a single active release action whose KCommonShoot receives the 144/145 list as its
 * match list and resets the skill's state from its shot handler.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    public class HuaMuLanQiangChuRuLongCC
    {
        public HuaMuLanQiangChuRuLongCC() {
        }

        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
            status.SetSkillUiType(skillID, 2);
            KSkPointUpShoot prepare = new KSkPointUpShoot();
            status.AddAction(skillID, idx, prepare);

            // A new list is built on every call, so each registered skill holds its own instance.
            List<int> matchSkills = new List<int> { 144, 145 };
            KCommonShoot manu = KCommonShoot.Make(1001, false, true, matchSkills);
            manu.mHandler = (act, cmd) => { 
				//释放完一次后重置技能
                act.mSkillInfo.ResetState();
            };
            prepare.mComHandler = manu;
            prepare.Active = true;
        }
    }
}
