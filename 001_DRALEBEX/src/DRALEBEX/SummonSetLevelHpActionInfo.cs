/*
 * Holds the settings for a step with ID 2061 that sets a summon's level and HP. It carries a
 * target desc, a flag for using the releaser's HP, and the percentage to carry over. It lists no
 * triggers or parameters.
 */
using System;

namespace DRALEBEX
{
    [Serializable]
    public class SummonSetLevelHpActionInfo : EditorInfoNew
    {
        [ActionAttribute("目标(DescInfo 逻辑)", "coder", "Target", DRALEBEX.E_EditType.INPUT)]
        public string Target { get; set; }

        [ActionAttribute("是否使用释放者的血量", "coder", "UseParentHp", DRALEBEX.E_EditType.INPUT)]
        public bool UseParentHp { get; set; }

        /// <summary>
        /// This starts at LFixed.one rather than zero, and it is paired with the UseParentHp flag.
        /// </summary>
        [ActionAttribute("继续释放者血量百分比", "coder", "ExtendHpPercent", DRALEBEX.E_EditType.INPUT)]
        public LFixed ExtendHpPercent { get; set; }

        public SummonSetLevelHpActionInfo()
        {
            mId = 2061;
            Target = string.Empty;
            // The default is off, so the releaser's HP is not used unless the flag is set.
            UseParentHp = false;
            ExtendHpPercent = LFixed.one;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] s = new string[]{
                };
                return s;
            }
        }
    }
}
