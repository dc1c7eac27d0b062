/*
 * Checks whether a passed value falls between a minimum and a maximum. Timing 1 fires when it is
 * in range and timing 2 when it is not, and the target description is passed as parameter 1. Four
 * flags limit which kinds of entity the check applies to: heroes, bosses, shields and pawns.
 */
using System;

namespace DRALEBEX
{
    [Serializable]
    public class CheckNumberInRangeActionInfo : EditorInfoNew
    {
        public CheckNumberInRangeActionInfo()
        {
            mId = 2069;
            DescTarget = string.Empty;
            TargetValue = string.Empty;
            // Both bounds default to 0, so an unedited instance describes the range 0 to 0. Set
            // MaxValue above MinValue to get a real band.
            MinValue = LFixed.zero;
            MaxValue = LFixed.zero;
            // All four entity filters start enabled, so every listed kind is checked unless a flag
            // is cleared.
            IsHeroCheck = true;
            IsBossCheck = true;
            IsShieldCheck = true;
            IsPawnCheck = true;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]
                {
                    "时机id：",
                    "    id = 1 : 在范围内",
                    "    id = 2 : 不在范围内",
                    "参数id：",
                    "    id = 1 : 作用目标（desc）"
                };
                return explain;
            }
        }
        
        [Action("作用的目标", "coder")]
        public string DescTarget { get; set; }

        /// <summary>
        /// The value to compare is passed as text and starts empty.
        /// </summary>
        [Action("传递的数值", "coder")]
        public string TargetValue { get; set; }

        [Action("最小范围", "designer")]
        public LFixed MinValue { get; set; }

        [Action("最大范围", "designer")]
        public LFixed MaxValue { get; set; }

        [Action("是否作用于英雄", "designer")]
        public bool IsHeroCheck { get; set; }

        [Action("是否作用于Boss", "designer")]
        public bool IsBossCheck { get; set; }

        [Action("是否作用于盾牌", "designer")]
        public bool IsShieldCheck { get; set; }

        [Action("是否作用于小兵", "designer")]
        public bool IsPawnCheck { get; set; }
    }
}
