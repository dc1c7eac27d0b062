/*
 * Carries editor settings for replacing an entity's default animation. It names which default to
 * change (idle or move), up to two replacement animation names, and flags for upper body only,
 * leaving slow walking alone, a move-action name prefix, skipping continuous updates, and changing
 * the default move action. No timings are listed.
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 改变默认动作
    /// </summary>
    [Serializable]
    public class ChangeDefaultActionActionInfo : EditorInfoNew
    {

        public ChangeDefaultActionActionInfo()
        {
            mId = 1035;
            // Defaults pick the idle variant with every flag off and empty strings. NewActionName2
            // is not set here, so it stays null until edited, while NewActionName starts empty.
            ActionType = E_ChangeDefaultActionType.IDLE;
            NewActionName = string.Empty;
            UpOnly = false;
            DontChangeWalk = false;
            NewMoveActionPrefix = string.Empty;
            DontUpdate = false;
            ChangeMoveAction = false;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]
                {

                };
                return explain;
            }
        }
        /// <summary>
        /// 动作类型，idle 和 move 二选一
        /// </summary>
        [Action("改变动作类型", "designer", E_EditType.ENUM)]
        public E_ChangeDefaultActionType ActionType { get; set; }
        [Action("新动作", "designer", E_EditType.ANIMATION)]
        /// <summary>
        /// 新动作名
        /// </summary>
        public string NewActionName { get; set; }

        /// <summary>
        /// Second animation slot, edited like NewActionName but with no constructor default.
        /// </summary>
        [Action("新动作2", "designer", E_EditType.ANIMATION)]
        /// <summary>
        /// 新动作名
        /// </summary>
        public string NewActionName2 { get; set; }


        [Action("是否只改变上半身", "designer")]
        public bool UpOnly { get; set; }

        [Action("是否不改变低速行走", "designer")]
        public bool DontChangeWalk { get; set; }

        /// <summary>
        /// Holds only a prefix string, not a full animation name, and starts empty.
        /// </summary>
        [Action("新动作前缀", "designer")]
        public string NewMoveActionPrefix { get; set; }

        [Action("不需要持续更新", "designer")]
        public bool DontUpdate { get; set; }

        /// <summary>
        /// Starts false, so only the idle default changes unless this is set.
        /// </summary>
        [Action("改变默认move动作", "designer")]
        public bool ChangeMoveAction { get; set; }
    }
}
