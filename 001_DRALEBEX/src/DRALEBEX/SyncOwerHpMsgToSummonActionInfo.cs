/*
 * Holds the settings for a step with ID 1040 that syncs the owner's HP information to a summon,
 * named by a target desc. It lists no triggers or parameters, and saving defers to the base class.
 */
using UnityEngine;
using System;

namespace DRALEBEX
{
    [Serializable]
    public class SyncOwerHpMsgToSummonActionInfo : EditorInfoNew
    {
        [ActionAttribute("目标(DescInfo 逻辑)", "coder", "Target", DRALEBEX.E_EditType.INPUT)]
        public string Target { get; set; }

        public SyncOwerHpMsgToSummonActionInfo()
        {
            mId = 1040;
            // The target starts empty rather than null.
            Target = string.Empty;
        }

        public override string[] opportunityExplain
        {
            get
            {
                // An empty array, so no trigger or parameter ids are shown.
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
