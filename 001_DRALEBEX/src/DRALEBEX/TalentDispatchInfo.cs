/*
 * Holds the settings for a step with ID 3044 that dispatches a talent by its id. The editor text
 * notes which talent types this step responds to, and saving defers to the base class.
 */
using System;

namespace DRALEBEX
{
    [Serializable]
    public class TalentDispatchInfo : EditorInfoNew
    {
        /// <summary>
        /// The label marks this as required, and the constructor sets it to 0, so a real talent id
        /// must be entered.
        /// </summary>
        [ActionAttribute("天赋ID（必填）", "designer", "TalentID", DRALEBEX.E_EditType.INPUT)]
        public int TalentID { get; set; }

        public TalentDispatchInfo()
        {
            mId = 3044;
            TalentID = 0;
        }
        public override string[]opportunityExplain
        {
            get
            {
                // The text names talent types 26 (cooldown reduction) and 27 (energy recovery) as
                // the ones currently handled.
                string[] s = new string[]{"目前会响应触发处理类型：",
                "   有减少cd的天赋类型 26",
                "   有回复能量的天赋类型27"
                };
                return s;
            }
        }

        public override void OnSave()
        {            
            base.OnSave();
        }
    }
}
