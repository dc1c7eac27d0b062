/*
 * Configures an action that takes power from a skill: a per-second amount, a ratio, which skill's
 * power is used, and an optional talent check with its id. The help text lists three outcomes
 * (consumed, occupied so unusable, failed) and notes that a ratio of 0 or 1 consumes by the
 * original table. The constructor zeroes all five settings, and OnSave adds nothing to the base
 * save.
 */
using UnityEngine;
using System;

namespace DRALEBEX
{
    [System.Serializable]
    public class ConsumePowerActionInfo : EditorInfoNew
    {
        public ConsumePowerActionInfo()
        {
            mId = 2008;

            ConsumePowerValue = LFixed.zero;
            ConsumePowerRatio = LFixed.zero;
            ConsumeSkillID = 0;
            TalentChange = false;
            TalentId = 0;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] arr = new string[]
                {
                    "时机id：",
                        "    id = 1 : 扣除完成",
                        "    id = 2 : 被神秘力量占用，不能使用",
                        "    id = 3 : 扣除失败",
                    "注意事项：",
                        "    ConsumePowerRatio说明：填0或者1按原先表格扣除"
                };
                return arr;
            }
        }

        [Action("每秒扣除能量值", EditorInfo.EditIndex.designer)]
        public LFixed ConsumePowerValue
        {
            get;
            set;
        }
		
		/// <summary>
		/// The label marks 0 as the default ratio, which is also what the constructor sets.
		/// </summary>
		[Action("扣除能量比例(0为默认)", EditorInfo.EditIndex.coder)]
		public LFixed ConsumePowerRatio
		{
			get;
			set;
		}
		
		/// <summary>
		/// 0 selects the current skill, and the constructor starts it there.
		/// </summary>
		[Action("扣除能量技能ID(0为当前技能)", EditorInfo.EditIndex.coder)]
		public int ConsumeSkillID
		{
			get;
			set;
		}
		
		/// <summary>
		/// Per its label, the talent check only affects the ratio, not the per-second value.
		/// </summary>
		[Action("检测是否受天赋影响,目前只处理比例", EditorInfo.EditIndex.designer)]
		public bool TalentChange
		{
			get;
			set;
		}
		
		[Action("天赋id", EditorInfo.EditIndex.designer)]
		public int TalentId
		{
			get;
			set;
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
    }
}
