/*
 * Configures a talent check on one talent id. Timing 1 fires on success and timing 2 on failure,
 * and the caster is passed as parameter 1.
 */
using System;

namespace DRALEBEX
{
    [Serializable]
    public class CheckHaveTalentInfo : EditorInfoNew
    {
        /// <summary>
        /// Equals parameter id 1 in the explanation list, the skill caster.
        /// </summary>
        public const int ID_KernalEntity = 1;

        public CheckHaveTalentInfo()
        {
            mId = 2083;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]
                {
                    "时机id：",
                    "   1 天赋检测成功",
                    "   2 天赋检测失败",
                    "参数id：",
                    "   id = 1,技能释放者(KernalEntity)",
                };
                return explain;
            }
        }

        /// <summary>
        /// No constructor default, so it starts at 0.
        /// </summary>
        [Action("天赋ID", "designer")]
        public int TalentID { get; set; }
    }
}
