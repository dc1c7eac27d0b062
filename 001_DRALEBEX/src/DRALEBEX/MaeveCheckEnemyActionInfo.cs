/*
 * Holds a buff id to check, a cooldown, and a comma-separated list of buff ids to add. OnSave
 * parses that list into AddBuffIDList and registers each listed buff's atr_effect, looked up in
 * X_Buff.Data.map, as a skill resource.
 */
using UnityEngine;
using System.Collections.Generic;
using TBL;
using UnityEngine.UI;
using X_Buff = TBL.X_Buff;

namespace DRALEBEX
{
	[System.Serializable]
	public class MaeveCheckEnemyActionInfo : EditorInfoNew
	{
		public MaeveCheckEnemyActionInfo()
		{
			BuffID = 0;
			CoolDown = LFixed.zero;
			mId = 4010;
			BuffList = string.Empty;
		}

		public override string[] opportunityExplain
		{
			get
			{
				string[] strs = new string[]
				{
				};
				return strs;
			}
		}
		
		[Action("检测的Buff", "coder", "BuffID", E_EditType.INPUT)]
		public int BuffID { get; set; }

		[Action("添加的Buff列表", "coder", "BuffList", E_EditType.INPUT)]
		public string BuffList { get; set; }
		public List<int> AddBuffIDList { get; set; }

		[Action("冷却时间", "coder", "CoolDown", E_EditType.INPUT)]
		public LFixed CoolDown { get; set; }

		public override void OnSave()
		{
			base.OnSave();

			// A new list is made on each save, so ids from an earlier save do not remain. Because
			// int.Parse runs before the try block, every entry must parse as an integer: "12,15"
			// gives 12 and 15.
			AddBuffIDList = new List<int>();
			if (BuffList.Filled())
			{
				string[] bstrs = BuffList.Split(new[] { ',' });
				foreach (var str in bstrs)
				{
					AddBuffIDList.Add(int.Parse(str));
				}

				int buff_id = -1;
				// An exception anywhere in this block, such as a failed map lookup, ends it and is
				// discarded. Ids after that point add no resources, and the card effect step is
				// skipped.
				try
				{
					var v = X_Buff.Data.map;
					foreach (var value in AddBuffIDList)
					{
						buff_id = value;
						X_Buff.Data.Values d = v[value];
						if (d.atr_effect.Filled())
						{
							mSkillRes.Add(d.atr_effect);
							AddSkillEffectConfig(d.atr_effect);
						}
					}

					if (AddBuffEffectIDList.Count > 0)
						AddCardEffectBuffRes(AddBuffEffectIDList);
				}
				catch (System.Exception)
				{
				}
			}
		}
	}
}
