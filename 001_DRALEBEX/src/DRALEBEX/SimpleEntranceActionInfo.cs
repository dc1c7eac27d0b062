/*
 * Holds a step with ID 1000 and no editable fields. It exposes one trigger, id 1, described as the
 * entry point. Saving defers to the base class.
 */
using UnityEngine;
using System;
namespace DRALEBEX
{
    [Serializable]
    public class SimpleEntranceActionInfo : EditorInfoNew
    {
        public SimpleEntranceActionInfo()
        {
            mId = 1000;
        }

        public override string[] opportunityExplain
        {
            get
            {
                // Trigger id 1 is the only timing listed, and this step declares no parameters.
                string[] s = new string[] { 
                    "时机ID:",
                    "  ID 1:入口",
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
