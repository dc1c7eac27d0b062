/*
 * Holds two position sources, A and B, each labelled as a GameEntity or a Vec3, and a flag for
 * setting the SkillInfo entity. The constants number the single after-calculation timing and its
 * two outputs, the direction as a Vec3 and the Y angle as an int.
 */
using UnityEngine;
using TBL;
using UnityEngine.UI;

namespace DRALEBEX
{
	[System.Serializable]
	public class LookAtTargetActionInfo : EditorInfoNew
	{
		public const int ID_Direction = 1;
		public const int ID_AngleY = 2;

		public const int T_AfterCalculate = 1;
        public LookAtTargetActionInfo()
		{
			mId = 2029;
			UseEntity = true;
			// UseEntity starts true, while ParamA and ParamB start null rather than empty.
			ParamA = null;
			ParamB = null;
		}
		
		public override string[] opportunityExplain
		{
			get
			{
				string[] strs = new string[]
				{
					"触发时机:",
					"   1:T_AfterCalculate",
					"获取参数:",
					"   1:ID_Direction(Vec3)",
					"   2:ID_AngleY(int),",
				};
				return strs;
			}
		}

		[Action("是否设置SkillInfo的Entity", "designer", "UseEntity", E_EditType.INPUT)]
		public bool UseEntity { get; set; }

		[Action("Get获取位置A（GameEntity或者Vec3）", "designer", "ParamA", E_EditType.INPUT)]
		public string ParamA { get; set; }

		[Action("Get获取位置B（GameEntity或者Vec3）", "designer", "ParamB", E_EditType.INPUT)]
		public string ParamB { get; set; }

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
