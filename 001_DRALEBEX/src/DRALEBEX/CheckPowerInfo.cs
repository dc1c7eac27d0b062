/*
 * Checks a bullet count. Timing 1 fires when the power check succeeds and timing 2 when it fails,
 * and the bullet count is passed as parameter 1.
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 检测子弹数
    /// </summary>
    [Serializable]
    public class CheckPowerInfo : EditorInfoNew
    {
        public CheckPowerInfo()
        {
            mId = 2081;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]
                {
                    "时机id：",
                    "   1 能量检测成功",
                    "   2 能量检测失败",
                    "参数id：",
                    "   1 子弹数",
                };
                return explain;
            }
        }

        /// <summary>
        /// The label says 0 (unset) means the current skill's power.
        /// </summary>
        [Action("需检查的powerID，不填即为当前技能power", "designer")]
        public int PowerID { get; set; }

        /// <summary>
        /// The label says 0 (unset) means consuming all power.
        /// </summary>
        [Action("能量消耗，不填即为消耗所有", "designer")]
        public int PowerCost { get; set; }

    }
}
