/*
 * Holds a step with ID 2022 and no editable fields. It exposes one trigger fired just before a
 * summon is deactivated, and saving defers to the base class.
 */
using UnityEngine;
using System;

namespace DRALEBEX
{
    [Serializable]
    public class SummonDeactiveActionInfo : EditorInfoNew
    {        
        public SummonDeactiveActionInfo()
        {
            mId = 2022;
        }

        public override string[] opportunityExplain
        {
            get
            {
                // Trigger id 1 is the only timing listed, and no parameters are offered.
                string[] s = new string[] { 
                    "时机ID:",
                    "  ID 1：召唤物反激活前一瞬",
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
