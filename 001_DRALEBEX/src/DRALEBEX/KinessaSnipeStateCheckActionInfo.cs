/*
 * Stores the buff id that marks the sniping state and lists three triggers: stopping the skill
 * when the hero dies or is controlled, the action's Start, and its Reset. Its one parameter, id 1,
 * passes the action itself to whatever runs from these triggers.
 */
namespace DRALEBEX
{
    using UnityEngine;
    [System.Serializable]
    public class KinessaSnipeStateCheckActionInfo : EditorInfoNew 
    {
        public KinessaSnipeStateCheckActionInfo ()
        {
            mId = 4005;
            BuffID = 0;
        }
        [ActionAttribute("狙击状态标记BUFF", "coder", "BuffID", E_EditType.INPUT)]
        public int BuffID { get; set; }    
        public override string[] opportunityExplain
        {
            get
            {
                // Triggers 2 and 3 follow this action's own lifecycle, while trigger 1 responds to
                // the hero's state.
                string[] explain = new string[]{"时机：",
                                                 "1 : 凯妮莎死亡或者受控需要停止技能",
                                                 "2 : 原子Start时",
                                                 "3 : 原子Reset时",
                                                 "参数：",
                                                 "1 : 原子自身引用",
                                             };
                return explain;
             }	 
        }
        public override void OnSave()
        {
            base.OnSave();
        }
        void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }
}
