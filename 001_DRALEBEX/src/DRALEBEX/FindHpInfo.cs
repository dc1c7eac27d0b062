/*
 * Selects targets from TargetList by health. isMax asks for the highest, isPercentage compares by
 * percentage, ExcludeHealthy skips full-health units and FindCount sets how many to find. Trigger
 * 1 fires when targets are found and trigger 2 when none are. The parameters are the target, its
 * position and a summon's owner.
 */
namespace DRALEBEX
{
    using System;

    [Serializable]
    public class FindHpInfo : EditorInfoNew
    {
        /// <summary>
        /// FindCount defaults to 1, so one target is requested unless the designer changes it.
        /// </summary>
        public FindHpInfo()
        {
            mId = 2002;
            FindCount = 1;
        }

        #region 外部生成属性

        public override string[] opportunityExplain
        {
            get
            {
                string[] arr =
                {
                    "时机id:",
                    "   id = 1 : 找到目标时",
                    "   id = 2 : 未找到目标时",
                    "",
                    "参数id:",
                    "   id = 1 : 被找到的目标(KernalEntity)",
                    "   id = 2 : 被找到的目标位置(V3)",
                    "   id = 3 : 施放召唤物的主人(KernalEntity)",
                };
                return arr;
            }
        }

        #endregion

        #region 内部生成属性

        [ActionAttribute("是否找出最高血量", "coder")]
        public bool isMax { get; set; }

        [ActionAttribute("是否按照血量百分比计算", "coder")]
        public bool isPercentage { get; set; }

        [ActionAttribute("目标列表List<DescInfo>", "coder")]
        public string TargetList { get; set; }

        [ActionAttribute("是否排除满血目标", "designer")]
        public bool ExcludeHealthy { get; set; }

        [ActionAttribute("找出目标的数量", "designer")]
        public int FindCount { get; set; }

        #endregion
    }
}
