/*
 * Checks whether a target is moving. Timing 1 fires when it is moving and timing 2 when it is not,
 * and the target description is passed as parameter 1.
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 检测目标是否在移动中
    /// </summary>
    [Serializable]
    public class CheckMovingActionInfo : EditorInfoNew
    {

        public CheckMovingActionInfo()
        {
            mId = 2073;
            DescTarget = string.Empty;
            UseNetStatus = false;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]
                {
                    "时机id：",
                    "    id = 1 : 移动中",
                    "    id = 2 : 非移动中",
                    "参数id：",
                    "    id = 1 : 作用的目标(desc)",
                };
                return explain;
            }
        }

        /// <summary>
        /// The label says an empty description means the caster, and the constructor sets it to
        /// empty.
        /// </summary>
        [Action("作用的目标(默认为释放者)", "designer")]
        public string DescTarget { get; set; }

        /// <summary>
        /// The label says that when true, movement is judged from network commands and buffs are
        /// ignored. It defaults to false.
        /// </summary>
        [Action("以网络指令处理，无视buff", "designer")]
        public bool UseNetStatus { get; set; }
    }
}
