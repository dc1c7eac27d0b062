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
	/// 被动释放技能原子
	/// </summary>
	[Serializable]
    public partial class PassivityUseSkillActionInfo : EditorInfoNew
	{
		public PassivityUseSkillActionInfo()
		{
			this.mId = 2039;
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

        [Action("触发技能技能ID", "coder", "TriggerSkill", DRALEBEX.E_EditType.INPUT)]
        public int TriggerSkill {get; set;}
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
