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
	/// 模型效果
	/// </summary>
    [Serializable]
    public partial class ModelTeamEffectActionInfo : EditorInfoNew
	{
		public ModelTeamEffectActionInfo()
		{
			this.mId = 1037;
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


        [Action("持续时间", "designer", "Time", DRALEBEX.E_EditType.INPUT)]
        public LFixed Time {get; set;}
	}
}
