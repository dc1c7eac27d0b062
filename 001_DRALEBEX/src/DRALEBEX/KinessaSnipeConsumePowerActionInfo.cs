/*
 * Holds a single mark id for an energy-consuming snipe action, labelled as a hunting-feast mark,
 * and one trigger, id 1, which deducts energy when the hero is not in its ultimate state. SignID
 * starts at 0, and saving does nothing beyond the base save.
 */
namespace DRALEBEX
{
    using UnityEngine;
    [System.Serializable]
    public class KinessaSnipeConsumePowerActionInfo : EditorInfoNew 
    {
        public KinessaSnipeConsumePowerActionInfo ()
        {
            mId = 4007;
            SignID = 0;
        }
        [ActionAttribute("猎杀盛宴标记", "coder", "SignID", E_EditType.INPUT)]
        public int SignID { get; set; }    
        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]{"时机:",
                                                 "1 不在大招状态下触发扣除能量",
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
