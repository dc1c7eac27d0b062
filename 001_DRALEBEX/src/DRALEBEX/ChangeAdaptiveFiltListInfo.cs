/*
 * Holds editor fields for changing or restoring a value on a skill: a flag choosing change or
 * restore, the new value as a string, and the target skill id.
 */
using System;

namespace DRALEBEX
{
    [Serializable]
    public class ChangeAdaptiveFiltListInfo : EditorInfoNew
    {

        public ChangeAdaptiveFiltListInfo()
        {
            mId = 2093;
        }

        public override string[] opportunityExplain
        {
            get
            {
                // The timing and parameter headings are listed with no ids under them.
                string[] explain = new string[]
                {
                    "时机id:",
                    "参数id:"
                };
                return explain;
            }
        }

        /// <summary>
        /// True means change and false means restore, as the label states.
        /// </summary>
        [Action("改变还是还原", "coder")]
        public bool IsChange { get; set; }
        [Action("要改变的值", "coder")]
        public string ChangeValue { get; set; }
        [Action("要改变的技能ID", "coder")]
        public int SkillID { get; set; }
    }
}
