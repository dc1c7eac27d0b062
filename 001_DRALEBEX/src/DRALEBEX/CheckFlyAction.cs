/*
 * Configures a condition check on a target against a distance value. Timing 1 fires when the
 * condition holds and timing 2 when it does not, and the target description is passed as parameter
 * 1.
 */
using System;

namespace DRALEBEX
{
    [Serializable]
    public class CheckFlyAction : EditorInfoNew
    {
        public CheckFlyAction()
        {
            mId = 3048;
            DescTarget = string.Empty;
            DisTarget = 0;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]
                {
                    "时机id：",
                    "    id = 1 : 达到条件",
                    "    id = 2 : 不满足条件",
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
        /// An integer that defaults to 0, unlike the LFixed distances used elsewhere.
        /// </summary>
        [Action("距离值", "designer")]
        public int DisTarget { get; set; }
    }
}
