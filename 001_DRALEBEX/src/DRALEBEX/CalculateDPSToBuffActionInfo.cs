/*
 * Editor settings for an atom that, per its help text, recomputes a skill's firing rate each frame
 * from the current attack-speed attribute and keeps it in the cache buff BuffID for an
 * OpContinueExecute atom to read. DescTarget, BaseValue and UpdateFrame, the refresh rate,
 * complete the settings, and all of them start empty or zero.
 */
using System;
using UnityEngine;


namespace DRALEBEX
{
    /// <summary>
    /// 计算DPS修调值打到技能属性Buff上
    /// </summary>
    [Serializable]
    public class CalculateDPSToBuffActionInfo : EditorInfoNew
    {
        public CalculateDPSToBuffActionInfo()
            : base()
        {
            mId = 4011;

            DescTarget = string.Empty;
            BuffID = 0;
            BaseValue = LFixed.zero;
            UpdateFrame = 0;
        }

		public override string[] opportunityExplain
		{
			get
			{
                string[] result = new string[]
					{
						"用法说明：",
                        "    每帧通过当前身上的攻速属性去计算一个技能射击频率",
						"例如：",
                        "    OpContinueExecute原子通过这个Buff获取攻击频率"
					};
				return result;
			}
		}

        [Action("作用的目标", "coder", "DescTarget", E_EditType.INPUT)]
        public string DescTarget { get; set; }

        [Action("缓存Buff", "coder", "BuffID", E_EditType.INPUT)]
        public int BuffID { get; set; }

        [Action("基础值", "coder", "BaseValue", E_EditType.INPUT)]
        public LFixed BaseValue { get; set; }

        [Action("刷新帧率", "coder", "UpdateFrame", E_EditType.INPUT)]
        public int UpdateFrame { get; set; }
    }
}
