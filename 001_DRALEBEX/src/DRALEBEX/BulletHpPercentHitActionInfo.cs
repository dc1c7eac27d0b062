/*
 * Configures damage that grows with the target's lost health. Per the labels, every LoseHpPercent
 * of health lost adds AddHitPercent more damage, with an extra value and a parent damage value
 * passed in as strings and a dynamic damage buff id. The help text gives one timing, after
 * calculation, with target and damage parameters. OnSave only runs the base save.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 按损失血量百分比对目标增加伤害
    /// </summary>
    [Serializable]
    public class BulletHpPercentHitActionInfo : EditorInfoNew
    {
        public BulletHpPercentHitActionInfo()
            : base()
        {
            mId = 2049;

            LoseHpPercent = LFixed.zero;
            AddHitPercent = LFixed.zero;
			DescTarget = string.Empty;
            AdditionalValue = string.Empty;
            BuffId = 0;
        }

		public override string[] opportunityExplain
		{
			get
			{
                // The string.Empty entry puts a blank line between the timing and parameter
                // sections.
                string[] result = new string[]
					{
						"时机id:",
						"   id = 1 : 计算完成后"
,						string.Empty,
						"参数id:",
						"   id = 1 : 目标(Desc)",
                        "   id = 2 : 伤害值(LFixed)"
					};

				return result;
			}
		}

        [Action("目标(Desc)", "coder", "DescTarget", E_EditType.INPUT)]
        public string DescTarget { get; set; }

        [Action("每损失百分比血量", "designer", "LoseHpPercent", E_EditType.INPUT)]
        public LFixed LoseHpPercent { get; set; }

        [Action("增加的百分比伤害", "designer", "AddHitPercent", E_EditType.INPUT)]
        public LFixed AddHitPercent { get; set; }

        [Action("额外伤害加值(父原子传递)", "designer", "AdditionalValue", E_EditType.INPUT)]
        public string AdditionalValue { get; set; }

        [Action("动态伤害的BuffID", "designer", "BuffId", E_EditType.INPUT)]
        public int BuffId { get; set; }

        /// <summary>
        /// Not set by the constructor, so it starts null.
        /// </summary>
        [Action("从父原子里获取的伤害值 [LFixed]", "designer", "ParentBuffValue", E_EditType.INPUT)]
        public String ParentBuffValue { get; set; }

        public override void OnSave()
        {
            base.OnSave();
        }
    }
}
