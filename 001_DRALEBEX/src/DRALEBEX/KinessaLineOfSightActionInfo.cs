/*
 * Holds a line effect's length and two effect paths, the second labelled for the enemy side. On
 * save, both effects are registered as skill resources through AddRes, Effect first.
 */
using UnityEngine;
using TBL;
using UnityEngine.UI;

namespace DRALEBEX
{
	[System.Serializable]
	public class KinessaLineOfSightActionInfo : EditorInfoNew
	{
		public KinessaLineOfSightActionInfo()
		{
			mId = 3031;
		}
		
		public override string[] opportunityExplain
		{
			get
			{
				// This action lists no timings or parameters, so the array is empty.
				string[] strs = new string[]
				{
				};
				return strs;
			}
		}

		public override void OnSave()
		{
			base.OnSave();

			AddRes(Effect);
			AddRes(Effect2);
		}
		
		void AddRes(string resName)
		{
			if (resName.Filled())
			{
				mSkillRes.Add(resName);
				AddSkillEffectConfig(resName);
			}
		}

		[Action("特效本身长度", "designer", "LineScale", E_EditType.INPUT)]
		public LFixed LineScale { get; set; }

		[Action("特效路径", "designer", "Effect", E_EditType.EFFECT)]
		public string Effect { get; set; }

		[Action("敌方特效路径", "designer", "Effect2", E_EditType.EFFECT)]
		public string Effect2 { get; set; }
	}
}
