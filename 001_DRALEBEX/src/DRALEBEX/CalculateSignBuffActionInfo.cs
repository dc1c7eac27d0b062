/*
 * Configures a check that, per the help text, counts stacks of the mark buff SignBuffId on
 * DescTarget and compares the count with ReachCondition. Timings 1 to 3 fire when the count is
 * above, equal to or below that value, and timing 4 fires once counting is done. The parameters
 * are the checked target, the buff count and the passed-on target, TransTarget.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
	[Serializable]
    public class CalculateSignBuffActionInfo : EditorInfoNew
    {
        public CalculateSignBuffActionInfo()
            : base()
        {
            mId = 2016;

			DescTarget = string.Empty;
			TransTarget = string.Empty;
			SignBuffId = 0;
			ReachCondition = 0;
			NoSkillOrder = false;
        }

		public override string[] opportunityExplain
		{
			get
			{
                string[] result = new string[]
					{
						"时机id:",
                        "   id = 1 : 大于条件时触发",
                        "   id = 2 : 恰好等于条件时触发",
                        "   id = 3 : 小于条件时触发",
                        "   id = 4 : 计算完成",
						"参数id:",
                        "   id = 1 : 检测的目标(DescInfo)",
                        "   id = 2 : Buff数量(Int)",
                        "   id = 3 : 传递的目标(DescInfo)"
					};
				return result;
			}
		}

		[Action("检测的目标", "coder", "DescTarget", E_EditType.INPUT)]
		public string DescTarget { get; set; }

		[Action("传递的目标", "coder", "TransTarget", E_EditType.INPUT)]
		public string TransTarget { get; set; }

		[Action("标记触发的Buff", "coder", "SignBuffId", E_EditType.INPUT)]
		public int SignBuffId { get; set; }

		[Action("标记Buff达成触发的次数", "coder", "ReachCondition", E_EditType.INPUT)]
		public int ReachCondition { get; set; }
        
		/// <summary>
		/// Starts false; its label says that setting it true drops the SkillOrder condition.
		/// </summary>
		[Action("不需要SkillOrder条件", "coder", "NoSkillOrder", E_EditType.INPUT)]
		public bool NoSkillOrder { get; set; }
    }
}
