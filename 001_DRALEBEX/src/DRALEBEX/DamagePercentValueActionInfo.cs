/*
 * Configures an action that computes a value for a target from a number supplied by the parent
 * action and a percentage. Target and TargetValue name the two sources and Percent gives the
 * share. Its trigger fires when computing ends, passing the target as parameter 1 and the result
 * as parameter 2.
 */
using UnityEngine;
using System;

namespace DRALEBEX
{
    [System.Serializable]
    public class DamagePercentValueActionInfo : EditorInfoNew
    {
        public DamagePercentValueActionInfo()
        {
            mId = 2095;
            Target = string.Empty;
            TargetValue = string.Empty;
            // Both sources start empty and the percentage starts at zero until edited.
            Percent = LFixed.zero;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] arr = new string[]
                {
                    "时机id:",
                        "   id = 1 : 计算完毕时",
                    "",
                    "参数id:",
                        "   id = 1 : 计算的目标",
                        "   id = 2 : 计算得到的数值"
                };
                return arr;
            }
        }
        public override void OnSave()
        {
            base.OnSave();
        }

        private void AddRes(string resName)
        {
            if (resName.Filled() == true)
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }

        [Action("计算的目标(DescInfo)", EditorInfo.EditIndex.coder)]
        public string Target
        {
            get;
            set;
        }

        [Action("从父原子获取的数值 (int 逻辑)", EditorInfo.EditIndex.coder)]
        public string TargetValue
        {
            get;
            set;
        }
        
        /// <summary>
        /// Per its label the scale is 0 to 100, so 25 means a quarter, not 0.25.
        /// </summary>
        [Action("反伤百分比(0-100)", EditorInfo.EditIndex.designer)]
        public LFixed Percent
        {
            get;
            set;
        }
    }
}
