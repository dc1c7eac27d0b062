/*
 * Holds one setting for an action that converts its parent action: UseEntry chooses between the
 * Entry and Root form. Its only trigger fires once the operation is done.
 */
using UnityEngine;
using System;

namespace DRALEBEX
{
    [System.Serializable]
    public class ConvertParentActionInfo : EditorInfoNew
    {
        public ConvertParentActionInfo()
        {
            mId = 2100;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] arr = new string[]
                {
                    "时机id：",
                        "    id = 1 : 操作完"
                };
                return arr;
            }
        }

        [Action("使用Entry/Root", EditorInfo.EditIndex.coder)]
        public bool UseEntry
        {
            get;
            set;
        }
    }
}
