/*
 * Holds the settings for a charge-up step with ID 1052. Its single duration field is left at the
 * LFixed default by the constructor. It lists the start and finish triggers and exposes the
 * duration as parameter 1.
 */
using System;

namespace DRALEBEX
{
    [Serializable]
    public class StorageInfo : EditorInfoNew
    {
        [ActionAttribute("蓄力时长", "designer", "StorageTime", DRALEBEX.E_EditType.INPUT)]
        public LFixed StorageTime { get; set; }

        public StorageInfo()
        {
            mId = 1052;
        }

        public override string[] opportunityExplain
        {
            get
            {
                // Trigger 1 is charge complete and trigger 2 is charge start, so the ids do not
                // follow the order in which they happen.
                string[] s = new string[]{"时机id：",
                "    id = 1 : 蓄力完成",
                "    id = 2 : 蓄力开始",
                "参数id：",
                "    id = 1 : 蓄力时长",
                };
                return s;
            }
        }
    }
}
