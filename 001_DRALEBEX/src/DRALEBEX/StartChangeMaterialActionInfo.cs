/*
 * Holds a step with ID 1024 that has no editable fields, no listed triggers or parameters, and a
 * save that only runs the base class.
 */
using System;

namespace DRALEBEX
{
    [Serializable]
    public class StartChangeMaterialActionInfo : EditorInfoNew
    {
        public StartChangeMaterialActionInfo()
        {
            mId = 1024;
        }
        public override string[] opportunityExplain
        {
            get
            {
                // An empty list, so the editor shows no trigger or parameter ids.
                string[] s = new string[]{
                };
                return s;
            }
        }

        public override void OnSave()
        {
            base.OnSave();
        }

        private void AddRes(string resName)
        {
            if (StringExt.Filled(resName))
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }
}
