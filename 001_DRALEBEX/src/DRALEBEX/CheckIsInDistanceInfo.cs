/*
 * Configures a distance check from the own side to a target. Timing 1 fires for enemy heroes
 * within range and timing 2 for allied heroes, and the target and a damage value are passed as
 * parameters. The target comes from DescTarget or EventHeroHurtData (the label requires one of
 * them), and CheckDistance sets the radius. Two '|'-separated strings list parameters to inherit
 * and to spread; their split arrays are built lazily, cached in private fields, and filled
 * together on the first read of either property.
 */
using System;

namespace DRALEBEX
{
    [Serializable]
    public class CheckIsInDistanceInfo : EditorInfoNew
    {
        public CheckIsInDistanceInfo()
        {
            // EventHeroHurtData and the two parameter-list strings get no default and start null.
            // Split handles null lists through ??.
            mId = 3050;
            DescTarget = string.Empty;
            SelfDesc = string.Empty;
            CheckDistance = LFixed.zero;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]
                {
                    "时机id：",
                    "    id = 1 : 范围内敌方英雄",
                    "    id = 2 : 范围内我方英雄",
                    "参数id:",
                    "   1 : 作用的目标(desc)",
                    "  2 : 伤害值",
                };
                return explain;
            }
        }

        [Action("己方(必填)", "designer")]
        public string SelfDesc { get; set; }

        /// <summary>
        /// Either this or EventHeroHurtData must be filled, as the label states.
        /// </summary>
        [Action("作用的目标(和EventHeroHurtData两者必选一个)", "designer")]
        public string DescTarget { get; set; }

        /// <summary>
        /// Defaults to zero, so the label marks it as required.
        /// </summary>
        [Action("距离值（必填）", "designer")]
        public LFixed CheckDistance { get; set; }

        [Action("EventHeroHurtData", "designer")]
        public string EventHeroHurtData { get; set; }


        [Action("继承参数列表(传递 '|'分隔)", "coder")]
        public string InheritParamList { get; set; }
        [Action("传播参数列表(传递 '|'分隔)", "coder")]
        public string SpreadParamList { get; set; }

        /// <summary>
        /// Caches filled only by Split. Both are set in the same call, so each property needs only
        /// its own null check.
        /// </summary>
        private string[] mInheritParamList_Split;
        private string[] mSpreadParamList_Split;

        public string[] InheritParamList_Split
        {
            get
            {
                // Once built, the arrays are no longer null and are not rebuilt. Later edits to
                // InheritParamList or SpreadParamList after the first read do not show up.
                if (mInheritParamList_Split == null)
                {
                    Split();
                }

                return mInheritParamList_Split;
            }
        }

        public string[] SpreadParamList_Split
        {
            get
            {
                // A first read here also fills the inherit array, because Split sets both.
                if (mSpreadParamList_Split == null)
                {
                    Split();
                }

                return mSpreadParamList_Split;
            }
        }

        /// <summary>
        /// A null source string is treated as an empty string. For example, "a|b" becomes
        /// ["a","b"], and an empty string becomes [""].
        /// </summary>
        private void Split()
        {
            mInheritParamList_Split = (InheritParamList ?? string.Empty).Split('|');
            mSpreadParamList_Split = (SpreadParamList ?? string.Empty).Split('|');
        }
    }
}
