/*
 * Checks a skill's cooldown on a target. Timing 1 means not cooling down, timing 2 means cooling
 * down and timing 3 means the target lacks the skill. The target description and a logical V3
 * position are passed on.
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 检测某技能cd
    /// </summary>
    [Serializable]
    public class CheckSkillCDStateActionInfo : EditorInfoNew
    {
        public CheckSkillCDStateActionInfo()
        {
            mId = 2072;
            Target = string.Empty;
            SkillID = 0;
            // Defaults: empty target and position, skill id 0, and an interval of zero.
            IntervalTime = LFixed.zero;
            TargetPos = string.Empty;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]
                {
                    "时机id:",
                    "   1：非冷却中",
                    "   2：冷却中",
                    "   3：无此技能",
                    "参数id:",
                    "   1：被检测的目标(Desc)",
                    "   2：传递的逻辑位置(V3 逻辑)",
                };
                return explain;
            }
        }

        [Action("被检测的目标(Desc)", "coder")]
        public string Target { get; set; }
        [Action("被检测的目标(V3)", "coder")]
        public string TargetPos { get; set; }

        [Action("将要检测的技能ID", "coder")]
        public int SkillID { get; set; }
        /// <summary>
        /// Spacing between checks. It starts at zero.
        /// </summary>
        [Action("检测的时间间隔", "coder")]
        public LFixed IntervalTime { get; set; }
    }
}
