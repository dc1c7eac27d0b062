/*
 * Editor options for an action tied to breaking a shield: the target whose shield is broken, and
 * BreakMax, a cap that starts at zero. It offers one trigger, fired when the break completes, and
 * adds no save logic of its own.
 */
using System;
using TBL;

namespace DRALEBEX
{
    [Serializable]
    //破盾的时候触发这个技能
    public class CommonBreakShieldInfo : EditorInfoNew
    {
        public CommonBreakShieldInfo()
        {
            // Action-type id 2041; BreakMax stays zero until a coder sets it.
            mId = 2041;
            BreakMax = LFixed.zero;
        }


        public override string[] opportunityExplain
        {
            get
            {

                //需要达到什么条件才执行
                string[] explains =
                {
                    "时机id:",
                    " id 1 : 破盾完成时"
                };

                return explains;
            }
        }

        private void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }

        [Action("破盾目标(Desc 逻辑)", "coder", "BreakTarget", E_EditType.INPUT)]
        public string BreakTarget
        {
            get;
            set;
        }

        [Action("破盾上限", "coder", "BreakMax", E_EditType.INPUT)]
        //破盾所产生的最大护盾值承接
        public LFixed BreakMax
        {
            get;
            set;
        }
    }

}
