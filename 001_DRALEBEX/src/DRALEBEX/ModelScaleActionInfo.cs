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

using Vec3 = SGF.Physics.LFloat3;


namespace DRALEBEX
{
	/// <summary>
	/// 模型缩放
	/// </summary>
	[Serializable]
    public partial class ModelScaleActionInfo : EditorInfoNew
	{
		public ModelScaleActionInfo()
		{
			this.mId = 1036;
		}

		/// <summary>
		/// 时机说明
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

        [Action("作用目标(DescInfo)", "coder", "Target", DRALEBEX.E_EditType.INPUT)]
        public string Target {get; set;}

        [Action("缩放比例", "designer", "ZoomScale", DRALEBEX.E_EditType.INPUT)]
        public LFixed ZoomScale {get; set;}

        [Action("渐变时间", "designer", "ChangeTime", DRALEBEX.E_EditType.INPUT)]
        public LFixed ChangeTime {get; set;}

        [Action("持续时间", "designer", "Time", DRALEBEX.E_EditType.INPUT)]
        public LFixed Time {get; set;}
	}
}
