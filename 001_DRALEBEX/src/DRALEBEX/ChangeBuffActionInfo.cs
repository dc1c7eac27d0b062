/*
 * Stores which buff id to assign a value to again and the name of a value taken from the parent
 * node; its trigger and parameter lists hold only headings with empty entries.
 */
namespace DRALEBEX
{
    using UnityEngine;
    /****************************************
     * 说明：技能神器 再次给buff赋值
     ***************************************/
    [System.Serializable]
    public class ChangeBuffActionInfo : EditorInfoNew 
    {
        public ChangeBuffActionInfo ()
        {
            mId = 1046;
            BuffId = 0;
        }
        public override string[] opportunityExplain
        {
            get
            {
                // Both id lists contain only empty strings, so this action describes no trigger or
                // parameter ids.
                string[] explain = new string[]{"时机id:",
                                                 string.Empty,
                                                 "参数id:",
                                                 string.Empty,
                                             };
                return explain;
             }	 
        }
        [ActionAttribute("改变的buffId", "coder", "BuffId", E_EditType.INPUT)]
        public int BuffId { get; set; }
        [ActionAttribute("从父节点获取的值", "coder", "ParentValue", E_EditType.INPUT)]
        public string ParentValue { get; set; }
    }
}
