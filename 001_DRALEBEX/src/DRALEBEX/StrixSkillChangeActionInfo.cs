/*
 * Holds the settings for a step with ID 3049 that checks a skill on a target and reports whether
 * the result changed. It carries a desc passed through untouched, a target desc, a skill id, and a
 * buff count given as text.
 */
using System;

namespace DRALEBEX
{
    [Serializable]
    public class StrixSkillChangeActionInfo : EditorInfoNew
    {
        [ActionAttribute("只用作传递用的Desc", "coder", "TransTarget", DRALEBEX.E_EditType.INPUT)]
        public string TransTarget { get; set; }

        [ActionAttribute("被检测的目标(Desc 逻辑)", "coder", "DescTarget", DRALEBEX.E_EditType.INPUT)]
        public string DescTarget { get; set; }

        [ActionAttribute("检测的技能id", "coder", "SkillID", DRALEBEX.E_EditType.INPUT)]
        public int SkillID { get; set; }

        /// <summary>
        /// Kept as text per its int label. The constructor leaves it out, so it starts as null
        /// while the other strings start empty.
        /// </summary>
        [ActionAttribute("buff数目(int)", "coder", "BuffCount", DRALEBEX.E_EditType.INPUT)]
        public string BuffCount { get; set; }

        public StrixSkillChangeActionInfo()
        {
            mId = 3049;
            TransTarget = string.Empty;
            DescTarget = string.Empty;
            SkillID = 0;
        }

        public override string[] opportunityExplain
        {
            get
            {
                // Triggers 1 and 2 split on whether the calculation changed anything. Parameter 3
                // hands TransTarget onward.
                string[] s = new string[]{"时机id:",
                "    id = 1 : 计算有改动",
                "    id = 2 : 计算无改动",
                "参数id:",
                "    id = 1 : 检测的目标(desc)",
                "    id = 2 : 要显示的特效(int)",
                "    id = 3 : 传递的目标(desc)",
                };
                return s;
            }
        }
    }
}
