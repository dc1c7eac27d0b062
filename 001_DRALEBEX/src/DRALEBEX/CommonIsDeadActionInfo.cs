/*
 * Holds the settings for a check on whether Target is dead. Optional flags check the cliff/fly
 * status and the current distance from the skill caster against CheckDistanceValue. The help text
 * maps five trigger ids to these outcomes, and OnSave adds nothing beyond the base save.
 */
using UnityEngine;
using System;

namespace DRALEBEX
{
    [Serializable]
    //判断某个目标死没死的原子
    public class CommonIsDeadActionInfo : EditorInfoNew
    {

        [ActionAttribute("检测目标", "coder", "Target", E_EditType.INPUT)]
        public string Target { get; set; }

        [ActionAttribute("是否判断悬崖", "coder", "CheckFlyStatus", E_EditType.INPUT)]
        public bool CheckFlyStatus { get; set; }


        [ActionAttribute("是否判断跟技能释放者的当前距离", "coder", "CheckDistance", E_EditType.INPUT)]
        public bool CheckDistance { get; set; }

        [ActionAttribute("检测距离", "coder", "CheckDistanceValue", E_EditType.INPUT)]
        public LFixed CheckDistanceValue { get; set; }
        
        /// <summary>
        /// Distance checking starts off with a zero range. Target and CheckFlyStatus are left at
        /// null and false.
        /// </summary>
        public CommonIsDeadActionInfo()
        {
            mId = 2018;

            CheckDistance = false;
            CheckDistanceValue = LFixed.zero;
        }

        /// <summary>
        /// Per the help text, trigger id 5 (dead or out of the caster's range) is only entered when
        /// CheckDistance is ticked, so with the constructor's defaults it never fires.
        /// </summary>
        public override string[] opportunityExplain
        {
            get
            {
                string[] help = {
                    "时机id:",
                    " id 1 : 这个人死了时",
                    " id 2 : 这个人没死时",
                    " id 3 : 这个人死在勾选的条件下",
                    " id 4 : 这个人死在勾选的条件外",
                    " id 5 : 这个人死了 或者 超出了技能释放者距离(只有当勾选了检测距离才会进入这个时机)",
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
