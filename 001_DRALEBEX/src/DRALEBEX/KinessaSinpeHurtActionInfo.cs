/*
 * Holds hurt settings: a formula parameter, a base damage buff, a hit target string, a hit-mark
 * buff, and a card id with its damage bonus ratio. The constructor zeroes every number and sets
 * Target to empty. opportunityExplain lists two timings, damage computed and fully charged, and
 * two parameters, the damage result and the hit target. OnSave only runs the base save.
 */
using UnityEngine;
using TBL;
using UnityEngine.UI;

namespace DRALEBEX
{
	[System.Serializable]
	public class KinessaSinpeHurtActionInfo : EditorInfoNew
	{
		public KinessaSinpeHurtActionInfo()
		{
			mId = 3030;
			HurtParam = LFixed.zero;
			BuffID = 0;
            Target = string.Empty;
			SnipHitMarkBuffID = 0;
			CardID = 0;
			CardHurtRatio = LFixed.zero;
		}
		
		public override string[] opportunityExplain
		{
			get
			{
				string[] strs = new string[]
				{
					"时机：" ,
                    "1：伤害结果计算完成" ,
					"2：完全充能",
                    "参数：" ,
                    "1: 伤害结果",
					"2：被击中的目标"
                };
				return strs;
			}
		}
		
		/// <summary>
		/// Labelled as parameter B of the damage formula.
		/// </summary>
		[Action("伤害参数对应公式参数B", "coder", "HurtParam", E_EditType.INPUT)]
		public LFixed HurtParam { get; set; }

		[Action("基础伤害BUFF原子", "coder", "BuffID", E_EditType.INPUT)]
		public int BuffID { get; set; }

        [Action("被击中的目标", "coder", "Target", E_EditType.INPUT)]
        public string Target { get; set; }

		/// <summary>
		/// Per its label, this buff marks a sniper hit and takes effect with the card. It starts at
		/// zero, like CardID and CardHurtRatio.
		/// </summary>
		[Action("狙击命中标记BUFF（卡牌起效）", "coder", "SnipHitMarkBuffID", E_EditType.INPUT)]
		public int SnipHitMarkBuffID { get; set; }

		[Action("狙击卡牌ID", "coder", "CardID", E_EditType.INPUT)]
		public int CardID { get; set; }

		[Action("狙击卡牌带来伤害加成比例", "coder", "CardHurtRatio", E_EditType.INPUT)]
		public LFixed CardHurtRatio { get; set; }

		public override void OnSave()
		{
			base.OnSave();
		}
		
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
