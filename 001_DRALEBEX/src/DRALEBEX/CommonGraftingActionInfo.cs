/*
 * Holds only the id of the action to graft. opportunityExplain returns an empty array because no
 * trigger or parameter ids are listed. OnSave does no more than the base save.
 */
using UnityEngine;
using System;

namespace DRALEBEX
{
    [Serializable]
    //原子嫁接，将某个原子嫁接到这个原子上来，可用来完成强制指定逻辑
    public class CommonGraftingActionInfo : EditorInfoNew
    {
        [ActionAttribute("嫁接的原子ID", "designer", "GraftingActionID", E_EditType.INPUT)]
        public LFixed GraftingActionID { get; set; } //嫁接的原子ID
        
        public CommonGraftingActionInfo()
        {
            mId = 2019;
        }

        /// <summary>
        /// Returns a new empty array on each get.
        /// </summary>
        public override string[] opportunityExplain
        {
            get
            {
                string[] help = {
                };
                return help;
            }
        }

        public override void OnSave()
        {
            base.OnSave();
        }

        private void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }
}
