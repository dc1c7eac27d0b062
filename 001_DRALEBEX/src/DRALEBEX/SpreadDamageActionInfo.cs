/*
 * Holds the settings for a step with ID 1065 that splits damage across a target list. It names the
 * receiver, the list, and a total value passed down from a parent step. Its public constants
 * repeat the trigger and parameter ids shown in opportunityExplain, so other code can refer to
 * them by name.
 */
using System;

namespace DRALEBEX
{
    [Serializable]
    public class SpreadDamageActionInfo : EditorInfoNew
    {
        [ActionAttribute("技能承受者", "coder", "TargetDesc", DRALEBEX.E_EditType.INPUT)]
        public string TargetDesc { get; set; }

        [ActionAttribute("目标列表List<DescInfo>", "coder", "TargetList", DRALEBEX.E_EditType.INPUT)]
        public string TargetList { get; set; }

        /// <summary>
        /// This is kept as a string because, per its label, the total comes from the parent step
        /// rather than being typed as a number here.
        /// </summary>
        [ActionAttribute("总免伤值（父原子传递）", "designer", "HurtTotalValue", DRALEBEX.E_EditType.INPUT)]
        public string HurtTotalValue { get; set; }
        

        /// <summary>
        /// T_EveryTime matches trigger id 1, which fires once per hero. ID_AverageHurt (1) and
        /// ID_Target (2) match the two parameter lines, so changing an id here means changing the
        /// text below as well.
        /// </summary>
        public const int T_EveryTime = 1;
        public const int ID_AverageHurt = 1;
        public const int ID_Target = 2;

        public SpreadDamageActionInfo()
        {
            mId = 1065;
            TargetDesc = string.Empty;
            TargetList = string.Empty;
            HurtTotalValue = string.Empty;
        }

        public override string[] opportunityExplain
        {
            get
            {
                // The parameter types listed are an int for the shared-out damage and a DescInfo
                // for the target.
                string[] s = new string[]{"时机",
                "id = 1,每个英雄",
                "参数",
                "id = 1,平摊后的伤害值(int)",
                "id = 2,目标(DescInfo)"};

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
