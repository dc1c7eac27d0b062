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
	/// 改变迷雾原子类型
	/// </summary>
	[Serializable]
    public partial class ModifyFowPropertyActionInfo : EditorInfoNew
	{
		public ModifyFowPropertyActionInfo()
		{
            this.mId = 2090;
            this.visionRange = LFixed.zero;
		}

		/// <summary>
		/// 时机说明
		/// </summary>
		public override string[] opportunityExplain
		{
			get
			{
				string[]  info = {
									 "调用时机:",
									 "   无",
									 "参数列表：",
									 "   无",
								 };
				return info;
			}
		}

        [Action("目标entity", "coder", "target", DRALEBEX.E_EditType.INPUT)]
        public string target {get; set;}

        [Action("修改迷雾视野范围", "coder", "visionRange", DRALEBEX.E_EditType.INPUT)]
        public LFixed visionRange {get; set;}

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
