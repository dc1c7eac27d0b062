/*
 * Holds the settings for a step with ID 2051 that stops all skills on a target given as a desc. It
 * lists no triggers or parameters and does not override OnSave.
 */
using System;

namespace DRALEBEX
{
    [Serializable]
    public class StopAllSkillsActionInfo : EditorInfoNew
    {
        [ActionAttribute("作用的目标(desc)", "designer", "StopTarget", DRALEBEX.E_EditType.INPUT)]
        public string StopTarget { get; set; }

        public StopAllSkillsActionInfo()
        {
            mId = 2051;
            // The target starts empty rather than null.
            StopTarget = string.Empty;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] s = new string[]{
                };
                return s;
            }
        }
    }
}
