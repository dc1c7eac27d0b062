/*
 * Sets up a skill that fires when the pointer is released, registering one active KSkPointUpShoot
 * whose KCommonShoot handler carries a condition.
 */
namespace DRALEBEX 
{
    /// <summary>
    /// 赤色要塞的儿子的新技能――星空断裂！
    /// 
    /// 它的背景是这样的，你在放唤影列隙前面的技能时，要手动点击技能，
    /// 当你的唤影释放时，之前的技能如果还在，则你会做对应赤色要塞的操作，否则，会派生出断空来
    /// </summary>
    public class KongJianLianJie
    {
        public KongJianLianJie()
        {
            
        }

        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, 1);
            SkillTriggerList triggerList = null;

            KSkPointUpShoot ZKPE = new KSkPointUpShoot();
            status.AddAction(skillID, idx, ZKPE);
            triggerList = ZKPE.mTriggerList;

            KCommonShoot com = KCommonShoot.Make(1001, false, false, null);
            ZKPE.mComHandler = com;

            // The condition returns true only when the skill owner's shared values hold a
            // "SummonList" with at least one entry, the same key YingGlobal checks. A missing
            // entry, a value of another type (the as-cast gives null) or an empty list all return
            // false.
            com.mConditional = (KBaseSkillAction action) =>
                {
                    bool ret = false;

                    KSkillInfo skillInfo = action.mSkillInfo;

                    string summonListKey = "SummonList";


                    SummonList summonList = skillInfo.mParent.GetVO()[summonListKey] as SummonList;

                    if (null == summonList || summonList.Count == 0)
                    {
                    }
                    else
                    {
                        ret = true;
                    }

                    return ret;
                };

            ZKPE.Active = true;
        }
    }

}
