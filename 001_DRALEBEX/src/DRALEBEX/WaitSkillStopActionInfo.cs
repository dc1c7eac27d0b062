/*
 * Has no settings of its own and lists one trigger, id 1, fired when the skill ends; saving does
 * nothing beyond the base save.
 */
namespace DRALEBEX
{
    using UnityEngine;
    [System.Serializable]
    public class WaitSkillStopActionInfo : EditorInfoNew 
    {
        public WaitSkillStopActionInfo ()
        {
            mId = 1026;
        }
        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]{"时机id:",
                                                 "   id = 1 : 技能结束时",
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
