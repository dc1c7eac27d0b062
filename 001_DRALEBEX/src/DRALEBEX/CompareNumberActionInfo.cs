/*
 * Stores the settings of a comparison action. IntValue names the preceding action whose int is
 * tested, and CompareIntValue is the designer's number it is compared with. The help text gives
 * trigger 1 for a match and trigger 2 for no match, and OnSave only calls the base save.
 */
using UnityEngine;
using System;

namespace DRALEBEX
{
    /*
     * 大小比较原子
     * 置为相反数
     * 置为绝对值
     * 乘以特定的值
     * 加法原子
     */
	[System.Serializable]
    public class CompareNumberActionInfo : EditorInfoNew
    {
        public CompareNumberActionInfo()
        {
            mId = 2033;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] arr = new string[] 
                {
                    "时机ID:",
                        "   1: 符合要求时",
                        "   2: 不符合要求时"
                };
                return arr;
            }
        }

		[Action("从前置原子获取的int值 (int 逻辑)", EditorInfo.EditIndex.coder)]
		public string IntValue
		{
			get;
			set;
		}
		
		[Action("比较值int", EditorInfo.EditIndex.designer)]
		public int CompareIntValue
		{
            get;
            set;
        }

        public override void OnSave()
        {
            base.OnSave();
        }

        /// <summary>
        /// Registers a filled resource name in mSkillRes and the skill effect config; empty names
        /// are skipped.
        /// </summary>
        private void AddRes(string resName)
        {
            if (resName.Filled() == true)
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
	}
}
