/*
 * Holds the settings for a step with ID 2015 that stops skills. It carries a skill id to stop
 * later and four flags that control resetting, stopping this skill, stopping only while firing,
 * and keeping the fire state. Saving defers to the base class.
 */
using UnityEngine;
using System;

namespace DRALEBEX
{
    [Serializable]
    public class StopSkillActionInfo : EditorInfoNew
    {
        /// <summary>
        /// The constructor sets this to 0.
        /// </summary>
        [ActionAttribute("将来要被停止的技能ID", "designer", "ExcludeSkillID", DRALEBEX.E_EditType.INPUT)]
        public int ExcludeSkillID { get; set; }

        [ActionAttribute("是否重置本技能状态", "designer", "NeedResetSkillState", DRALEBEX.E_EditType.INPUT)]
        public bool NeedResetSkillState { get; set; }

        [ActionAttribute("是否停止本技能", "designer", "StopThisSkill", DRALEBEX.E_EditType.INPUT)]
        public bool StopThisSkill { get; set; }
        
        [ActionAttribute("是否在开火状态下才停止技能", "designer", "FiringStopThisSkill", DRALEBEX.E_EditType.INPUT)]
        public bool FiringStopThisSkill { get; set; }

        [ActionAttribute("停止技能不清除开火状态", "designer", "DontClearFireStateStatus", DRALEBEX.E_EditType.INPUT)]
        public bool DontClearFireStateStatus { get; set; }

        /// <summary>
        /// The defaults reset this skill's state and stop this skill, always rather than only while
        /// firing, and clear the fire state. A new instance therefore does a full stop unless the
        /// flags are changed.
        /// </summary>
        public StopSkillActionInfo()
        {
            mId = 2015;
            ExcludeSkillID = 0;
            NeedResetSkillState = true;
            StopThisSkill = true;
            FiringStopThisSkill = false;
            DontClearFireStateStatus = false;
        }

        public override string[] opportunityExplain
        {
            get
            {
                // No trigger or parameter ids are listed for this step.
                string[] s = new string[] { };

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
