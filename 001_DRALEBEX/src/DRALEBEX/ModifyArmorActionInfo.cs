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
	/// 护甲改变
	/// </summary>
	[Serializable]
    public partial class ModifyArmorActionInfo : EditorInfoNew
	{
		public ModifyArmorActionInfo()
		{
            this.mId = 1060;
            this.IsAdd = false;
            this.IsConsume = false;
            this.BuffId = 0;
            this.BuffValue = LFixed.zero;
            this.BuffTarget = string.Empty;
            this.ArmorMax = LFixed.zero;
            this.AmoreBaseValue = string.Empty;
		}

		/// <summary>
		/// 时机说明
		/// </summary>
		public override string[] opportunityExplain
		{
			get
			{
				string[]  info = {
									 "时机id：",
									 "    id = 1 : 增加或扣除完成",
                                    "    id = 2 : 护甲为空时触发 ",
									 "参数id:",
									 "    id = 1 : 作用的目标(desc)",
                                    "    id = 2 : 作用的位置(vec3)"
								 };
				return info;
			}
		}

        [Action("buff目标(Desc 逻辑)", "coder", "BuffTarget", DRALEBEX.E_EditType.INPUT)]
        public string BuffTarget {get; set;}

        [Action("需要改变的护甲buffId", "coder", "BuffId", DRALEBEX.E_EditType.INPUT)]
        public int BuffId {get; set;}

        [Action("是否是增加", "coder", "IsAdd", DRALEBEX.E_EditType.INPUT)]
        public bool IsAdd {get; set;}

        [Action("是否是扣除", "coder", "IsConsume", DRALEBEX.E_EditType.INPUT)]
        public bool IsConsume {get; set;}

        [Action("可增加的护甲最大值", "coder", "ArmorMax", DRALEBEX.E_EditType.INPUT)]
        public LFixed ArmorMax {get; set;}

        [Action("需要改变值", "coder", "BuffValue", DRALEBEX.E_EditType.INPUT)]
        public LFixed BuffValue {get; set;}

        [Action("需要改变值(父原子传递)", "coder", "AmoreBaseValue", DRALEBEX.E_EditType.INPUT)]
        public string AmoreBaseValue {get; set;}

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
