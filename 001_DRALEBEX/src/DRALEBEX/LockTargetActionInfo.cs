/*
 * Holds only a lock duration, which the constructor sets to LFixed.one. It lists no timings or
 * parameters, and OnSave only runs the base save.
 */
using UnityEngine;
using TBL;
using UnityEngine.UI;

namespace DRALEBEX
{
    [System.Serializable]
    public class LockTargetActionInfo : EditorInfoNew
    {
        public LockTargetActionInfo()
        {
            mId = 3015;
			During = LFixed.one;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] strs = new string[]
                {
                };
                return strs;
            }
        }
		
		[Action("持续时间", "coder", "During", E_EditType.INPUT)]
		public LFixed During { get; set; }

        public override void OnSave()
        {
            base.OnSave();
        }

        /// <summary>
        /// Adds a name to mSkillRes and the effect config only when Filled() is true for it.
        /// </summary>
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
