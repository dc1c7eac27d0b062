/*
 * Holds the settings for a step with ID 2094 that opens fog-of-war vision at a position for a
 * team. It carries a range, a duration, and an option to close the vision by invoking the step
 * again. The editor text names the sections but lists no ids.
 */
using System;

namespace DRALEBEX
{
    [Serializable]
    public class SwitchFowVisionAtPositionActionInfo : EditorInfoNew
    {
        /// <summary>
        /// The position is kept as text rather than a vector type.
        /// </summary>
        [ActionAttribute("迷雾视野的位置", "coder", "position", DRALEBEX.E_EditType.INPUT)]
        public string position { get; set; }


        [ActionAttribute("视野范围", "coder", "visionRange", DRALEBEX.E_EditType.INPUT)]
        public LFixed visionRange { get; set; }

        /// <summary>
        /// When true, calling the step a second time turns the vision off. The default is false.
        /// </summary>
        [ActionAttribute("再次调用该原子关闭视野", "coder", "endOnInvokeAgain", DRALEBEX.E_EditType.INPUT)]
        public bool endOnInvokeAgain { get; set; }

        [ActionAttribute("视野持续时间", "coder", "visionDuration", DRALEBEX.E_EditType.INPUT)]
        public LFixed visionDuration { get; set; }

        /// <summary>
        /// The label marks this as required, but it defaults to empty, so it has to be filled in.
        /// </summary>
        [ActionAttribute("为该entity队伍提供视野(必填)", "coder", "visionTeamEntity", DRALEBEX.E_EditType.INPUT)]
        public string visionTeamEntity { get; set; }

        public SwitchFowVisionAtPositionActionInfo()
        {
            // Range and duration both start at LFixed.zero, so a new instance gives no vision area
            // until they are set.
            mId = 2094;
            visionRange = LFixed.zero;
            visionDuration = LFixed.zero;
            position = string.Empty;
            visionTeamEntity = string.Empty;
            endOnInvokeAgain = false;
        }
        public override string[] opportunityExplain
        {
            get
            {
                // Only the two section headings are returned, and no trigger or parameter ids
                // follow them.
                string[] s = new string[]{"调用时机:",
                "参数列表："};
                return s;
            }
        }

    }
}
