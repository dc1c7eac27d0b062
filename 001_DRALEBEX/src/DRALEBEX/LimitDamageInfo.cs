/*
 * Holds two buff ids and a target string for limiting damage. It lists two timings, damage allowed
 * and damage not allowed, and two parameters, the damage result as an int and the target entity.
 * It keeps the base OnSave.
 */
using UnityEngine;
using TBL;
using UnityEngine.UI;

namespace DRALEBEX
{
	[System.Serializable]
	public class LimitDamageInfo : EditorInfoNew
	{
		public LimitDamageInfo()
		{
			mId = 2085;
		}

		public override string[] opportunityExplain
		{
			get
			{
				string[] strs = new string[]
				{
					"时机id：",
					"   1 可以有伤害",
					"   2 不能有伤害",
					"参数id：",
					"   1 伤害计算结果 int",
					"   2 伤害目标 KernalEntity",
				};
				return strs;
			}
		}

		[Action("需要修正伤害的buff", "designer", "DamageBuffId", E_EditType.INPUT)]
		public int DamageBuffId { get; set; }

		[Action("记录最大伤害的buff", "designer", "MaxDamageBuffId", E_EditType.INPUT)]
		public int MaxDamageBuffId { get; set; }

		[Action("目标[KernalEntity]", "designer", "Target", E_EditType.INPUT)]
		public string Target { get; set; }
	}
}
