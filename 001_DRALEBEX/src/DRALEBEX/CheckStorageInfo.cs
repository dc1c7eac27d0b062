/*
 * Tests or computes against charge-up progress using a lower and an upper bound. Calculate type 1
 * tests whether progress lies between the bounds, firing timing 1 inside and timing 2 outside.
 * Calculate type 2 computes a value from progress and the bounds, reported through timing 3, with
 * the last result passed as int parameter 1.
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 检测蓄力进度是否满足指定条件
    /// </summary>
    [Serializable]
    public class CheckStorageInfo : EditorInfoNew
    {
        public CheckStorageInfo()
        {
            mId = 2080;
            MinValue = LFixed.zero;
            // The bounds default to 0 and 1. CalculateType is not set and starts at 0, while the
            // explanation lists only types 1 and 2.
            MaxValue = LFixed.one;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]
                {
                    "计算类型：",
                    "    id = 1 : 判断蓄力进度是否处于区间内",
                    "    id = 2 : 根据蓄力进度和两个边界值，计算当前蓄力进度下的值",
                    "时机id：",
                    "    id = 1 : 介于下界与上界之间",
                    "    id = 2 : 处于下界与上界区间之外",
                    "    id = 3 : 计算结果",
                    "参数id：",
                    "    id = 1 : 上次计算的Result (int)",
                };
                return explain;
            }
        }

        [Action("计算类型", "designer")]
        public int CalculateType { get; set; }
        [Action("下界", "designer")]
        public LFixed MinValue { get; set; }
        [Action("上界", "designer")]
        public LFixed MaxValue { get; set; }
    }
}
