/*
 * Checks whether the current attack is a strong bullet. Timing 1 means yes and timing 2 means no,
 * and the attack target is passed as parameter 1. The current and maximum power are held as text.
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 检测本次攻击是否是强子弹
    /// </summary>
    [Serializable]
    public class CheckIsStrengthPowerActionInfo : EditorInfoNew
    {
        public CheckIsStrengthPowerActionInfo()
        {
            mId = 2067;
            HitTarget = string.Empty;
            PowerNow = string.Empty;
            PowerMax = string.Empty;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]
                {
                    "时机id：",
                    "   1 : 是",
                    "   2 : 否",
                    "参数id：",
                    "   1 : 攻击的目标",
                };
                return explain;
            }
        }

        [Action("攻击的目标", "coder")]
        public string HitTarget { get; set; }

        /// <summary>
        /// Current and maximum power are strings, not numbers, and both start empty.
        /// </summary>
        [Action("当前能量值", "coder")]
        public string PowerNow { get; set; }

        [Action("最大能量值", "coder")]
        public string PowerMax { get; set; }
    }
}
