/*
 * Carries only its id: it defines no settings, its trigger list is an empty array, and OnSave just
 * calls the base save.
 */
namespace DRALEBEX
{
    using UnityEngine;
    [System.Serializable]
    public class YingExpActionInfo : EditorInfoNew 
    {
        public YingExpActionInfo ()
        {
            mId = 3013;
        }
        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]{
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
