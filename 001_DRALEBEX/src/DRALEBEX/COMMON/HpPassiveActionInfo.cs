/*
 * Holds one setting, the health percentage at which a passive fires, which defaults to LFixed._02,
 * and lists a single trigger, id 1, for when the health condition holds.
 */
namespace DRALEBEX.COMMON
{
    using UnityEngine;
    [System.Serializable]
    public class HpPassiveActionInfo : EditorInfoNew 
    {
        public HpPassiveActionInfo ()
        {
            mId = 46;
            HpPercent = LFixed._02;
        }
        [ActionAttribute("血量百分比触发", "designer", "HpPercent", E_EditType.INPUT)]
        public LFixed HpPercent { get; set; }
        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]{"时机：",
                                                 "1 血量条件成立",
                                             };
                return explain;
             }	 
        }
    }
}
