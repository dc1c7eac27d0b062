/*
 * Configures an HP-threshold check on a target. There are four timings: above the line (1), below
 * it (2), not above it (3) and not below it (4). A description and a vec3 position are passed as
 * parameters.
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 检测是否大于等于or小于血量线
    /// </summary>
    [Serializable]
    public class CheckHpActionInfo : EditorInfoNew
    {
        public CheckHpActionInfo()
        {
            mId = 4008;
            // The threshold starts at 1, the top of the 0-1 range in the label; for example, 0.5
            // marks the halfway line.
            HpPercent = LFixed.one;
            TargetEntity = string.Empty;
            IsPassive = false;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]
                {
                    "时机id:",
                    "    id = 1 : 大于血量线",
                    "    id = 2 : 小于血量线",
                    "    id = 3 : 不大于血量线",
                    "    id = 4 : 不小于血量线",
                    "参数id:",
                    "    id = 1 : 作用的目标(desc)",
                    "    id = 2 : 作用的位置(vec3)",
                };
                return explain;
            }
        }

        [Action("百分比血量线(0-1)", "coder")]
        public LFixed HpPercent { get; set; }

        [Action("判定目标", "coder")]
        public string TargetEntity { get; set; }

        /// <summary>
        /// Starts false, so the action is treated as active unless this is set.
        /// </summary>
        [Action("是否被动原子", "coder")]
        public bool IsPassive { get; set; }
    }
}
