/*
 * Sets up a check for whether a target holds a given card. Timing 1 fires when the card is present
 * and timing 2 when it is absent. Its three listed parameters, the checked target, a separate
 * target to act on and a Vec3 position, match the Target, OtherDesc and PosParam strings.
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 检测是否拥有某卡牌
    /// </summary>
    [Serializable]
    public class CheckHaveCardActionInfo : EditorInfoNew
    {
        public CheckHaveCardActionInfo()
        {
            // All strings start empty and CardID starts at 0, so the card id must be set before
            // the check means anything.
            mId = 2042;
            Target = string.Empty;
            OtherDesc = string.Empty;
            PosParam = string.Empty;
            CardID = 0;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]
                {
                    "时机id:",
                    "   1：存在卡牌",
                    "   2：不存在卡牌",
                    "参数id:",
                    "   1：被检测的目标(Desc)",
                    "   2：作用的目标(Desc)",
                    "   3：位置信息(Vec3)",
                };
                return explain;
            }
        }

        [Action("被检测的目标(Desc)", "coder")]
        public string Target { get; set; }

        [Action("作用的目标(Desc)", "coder")]
        public string OtherDesc { get; set; }
        /// <summary>
        /// Holds position text for parameter 3, not a parsed vector.
        /// </summary>
        [Action("位置信息(Vec3)", "coder")]
        public string PosParam { get; set; }

        [Action("将要检测的卡牌ID", "coder")]
        public int CardID { get; set; }

        
    }
}
