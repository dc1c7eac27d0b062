/*
 * Editor configuration for randomly choosing targets, tagged E_ActionType.RandomChoose. TargetList
 * names a List<DescInfo> source as text, ChooseCount sets how many to pick, and TalentChange sets
 * whether talents are checked. The help text gives timing 1 for targets found and 2 for none
 * found. Parameter 1 is the chosen DescInfo and parameter 2 is its position as a V3.
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 随机选择一个或多个目标
    /// </summary>
    [Serializable]
    public class RandomChooseActionInfo : EditorInfoNew
    {
        /// <summary>
        /// By default one target is picked, from an empty TargetList string.
        /// </summary>
        public RandomChooseActionInfo() : base()
        {
            mId = E_ActionType.RandomChoose;
            TargetList = string.Empty;
            ChooseCount = 1;
            TalentChange = false;
        }

        [ActionAttribute("目标列表List<DescInfo>", "coder", "TargetList", E_EditType.INPUT, null)]
        public string TargetList { get; set; }

        [ActionAttribute("要选出的目标数量", "designer", "ChooseCount", E_EditType.INPUT, null)]
        public int ChooseCount { get; set; }

        [ActionAttribute("检测是否受天赋影响", "designer", "TalentChange", E_EditType.INPUT, null)]
        public bool TalentChange { get; set; }

        //时机 
        public override string[] opportunityExplain
        {
            get
            {
                string[] opportunity =
                {
                "时机id:",
                "   id = 1 : 找到目标时",
                "   id = 2 : 未找到目标时",
                "",
                "参数id:",
                "   id = 1 : 被找到的目标(DescInfo)",
                "   id = 2 : 被找到的目标位置(V3)"
            };

                return opportunity;
            }
        }
    }
}
