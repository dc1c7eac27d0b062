/*
 * Configures a check for whether a target is hidden. Timing 1 fires when the target is hidden and
 * timing 2 when it is not, and the target description is passed as parameter 1.
 */
using System;

namespace DRALEBEX
{
    [Serializable]
    public class CheckHidingActionInfo : EditorInfoNew
    {
        public CheckHidingActionInfo()
        {
            mId = 2096;
            TargetEntity = string.Empty;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]
                {
                    "时机id:",
                    "    id = 1 : 隐身",
                    "    id = 2 : 不隐身",
                    "参数id:",
                    "    id = 1 : 作用的目标(desc)",
                };
                return explain;
            }
        }

        [Action("判定目标(desc)", "coder")]
        public string TargetEntity { get; set; }

        /// <summary>
        /// Marks the action as passive. It is not set in the constructor and starts false.
        /// </summary>
        [Action("是否被动原子", "coder")]
        public bool IsPassive { get; set; }

        /// <summary>
        /// The label says that when this is set, the attach parent is used rather than the target
        /// itself.
        /// </summary>
        [Action("是否需要取挂载目标", "coder")]
        public bool IsGetAttachParent { get; set; }
    }
}
