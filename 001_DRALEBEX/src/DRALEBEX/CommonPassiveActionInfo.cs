/*
 * Defines a common passive check action that has no settings beyond its id and a single trigger,
 * id 1, which activates the passive condition action.
 */
namespace DRALEBEX
{
    using UnityEngine;
    /****************************************
     * 说明：挂包住通用被动检测原子
     ***************************************/
    [System.Serializable]
    public class CommonPassiveActionInfo : EditorInfoNew 
    {
        public CommonPassiveActionInfo()
        {
            mId = 4001;
        }
        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]{
                                                "时机id: ",
                                                "    id = 1 : 激活被动条件原子"};
                return explain;
            }
        }

    }
}
