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
	/// <summary>
	/// 模型效果
	/// </summary>
	[Serializable]
    public partial class ModelEffectActionInfo : EditorInfoNew
	{
		public ModelEffectActionInfo()
		{
			this.mId = 1007;
            this.ResetDontChangeMaterial = false;
            this.MatIndex = 4;
		}

		/// <summary>
		/// 时机说明
		/// </summary>
		public override string[] opportunityExplain
		{
			get
			{
				string[]  info = {
									 "时机id: 1:模型效果原子Reset时触发",
								 };
				return info;
			}
		}
		public override void OnSave()
		{
			base.OnSave ();

			// 更改颜色参数
			this.color = Color.white;
			if (this._Color.Filled())
			{
				Color c;
				c.r = Convert.ToInt32 (this._Color.Substring (0, 2), 16)/255f;
				c.g = Convert.ToInt32 (this._Color.Substring (2, 2), 16)/255f;
				c.b = Convert.ToInt32 (this._Color.Substring (4, 2), 16)/255f;
				if (this._Color.Length >= 8) 
				{
					c.a = Convert.ToInt32 (this._Color.Substring (6, 2), 16)/255f;
				} else 
				{
					c.a = 1;
				}
				this.color = c;
			}
		}

		private void AddRes(string resName)
		{
			if (resName.Filled())
			{
				mSkillRes.Add (resName);
				AddSkillEffectConfig (resName);
			}
		}


        [Action("材质索引", "coder", "MatIndex", DRALEBEX.E_EditType.INPUT)]
        public int MatIndex {get; set;}

        [Action("持续时间", "designer", "time", DRALEBEX.E_EditType.INPUT)]
        public LFixed time {get; set;}

        [Action("是否使用原始的材质", "designer", "UseOriginal", DRALEBEX.E_EditType.INPUT)]
        public bool UseOriginal {get; set;}

        [Action("颜色", "coder", "_Color", DRALEBEX.E_EditType.INPUT)]
        public string _Color {get; set;}

        public Serializable_Color color {get; set;}

        [Action("Reset的时候不还原材质信息", "coder", "ResetDontChangeMaterial", DRALEBEX.E_EditType.INPUT)]
        public bool ResetDontChangeMaterial {get; set;}

        [Action("作用对象，不填作用于释放者", "coder", "Target", DRALEBEX.E_EditType.INPUT)]
        public string Target {get; set;}

        [Action("能否被事件停止", "coder", "TriggerStop", DRALEBEX.E_EditType.INPUT)]
        public bool TriggerStop {get; set;}
	}
}
