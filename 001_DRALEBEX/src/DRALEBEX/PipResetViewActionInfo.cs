using UnityEngine;
using UnityEditor;
using System;
using System.Xml.Serialization;
#if CLIENT
using Game.Data;
using SGF;
using SGF.Effect.Trigger;
using SGF.Audio;
using Game.Battle;


#endif

namespace DRALEBEX
{
	[Serializable]
	public partial class PipResetViewActionInfo : EditorInfoNew
	{
		public PipResetViewActionInfo()
		{
			this.mId = 3027;
		
            ParamTarget = string.Empty;
            ParamHpRatioID = "2";
            HpRatio = LFixed.one;
		}

		/// <summary>
		/// 参数时机说明
		/// </summary>
		public override string[] opportunityExplain
		{
			get
			{
				string[]  info = {
									
								 };
				return info;
			}
		}

        [Action("作用目标(DescInfo)", "designer", "ParamTarget", DRALEBEX.E_EditType.INPUT)]
        public string ParamTarget { get; set; }

        [Action("设置血量的Ratio(int)", "designer", "ParamHpRatioID", DRALEBEX.E_EditType.INPUT)]
        public string ParamHpRatioID { get; set; }

        [Action("设置血量比例", "designer", "HpRatio", DRALEBEX.E_EditType.INPUT)]
        public LFixed HpRatio {get; set;}

		public override void OnSave()
		{
			base.OnSave ();
		}

		private void AddRes(string resName)
		{
			if (resName.Filled())
			{
				mSkillRes.Add (resName);
				AddSkillEffectConfig (resName);
			}
		}
	}
}
