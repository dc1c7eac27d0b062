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
	public partial class PipChangeViewActionInfo : EditorInfoNew
	{
		public const int T_ENTITY_DEAD = 1;
		public const int T_TIMEOUT = 2;


		public const int ID_TARGET = 1;
		public const int ID_HP_RATIO = 2;

		public PipChangeViewActionInfo()
		{
			this.mId = 3026;
			ModelResPath = string.Empty;
            ModelSheepResPath = string.Empty;
			During = LFixed.one;
			ParamTarget = string.Empty;
			HpRatio = Fix.ToFix(50);
            BuffID = 130008;
            DecSpeedBuffID = 130009;
		}

		/// <summary>
		/// 参数时机说明
		/// </summary>
		public override string[] opportunityExplain
		{
			get
			{
				string[]  info = {
									 "时机:",
									 "T_ENTITY_DEAD:1",
									 "T_TIMEOUT:2",
			
									 "参数：",
									 "1:ID_TARGET(DescInfo)",
									 "2:ID_HP_RATIO(int)",
								 };
				return info;
			}
		}

        [Action("鸡模型路径", "designer", "ModelResPath", DRALEBEX.E_EditType.EFFECT)]
        public string ModelResPath { get; set; }

        [Action("养模型路径", "designer", "ModelSheepResPath", DRALEBEX.E_EditType.EFFECT)]
        public string ModelSheepResPath { get; set; }

        [Action("变成皮皮鸡的时间长度", "designer", "During", DRALEBEX.E_EditType.INPUT)]
        public LFixed During { get; set; }

        [Action("作用目标(DescInfo)", "designer", "ParamTarget", DRALEBEX.E_EditType.INPUT)]
        public string ParamTarget { get; set; }

        [Action("设置血量百分比", "designer", "HpRatio", DRALEBEX.E_EditType.INPUT)]
        public LFixed HpRatio{ get; set; }

		/// <summary>
		/// 减速Buff的ID
		/// </summary>
        [Action("减速Buff的ID", "designer", "DecSpeedBuffID", DRALEBEX.E_EditType.INPUT)]
        public int DecSpeedBuffID {get; set;}

        [Action("开始阶段添加的BuffID", "designer", "BuffID", DRALEBEX.E_EditType.INPUT)]
        public int BuffID {get; set;}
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

        public string GetModelPathBySkinID(int skinID)
        {
            if(skinID == 3)
            {
                return this.ModelSheepResPath;
            }
            if (skinID > 0 && this.ModelResPath.EndsWith("_V1"))
            {
                return this.ModelResPath.Replace("_V1", "_V" + skinID.ToString());
            }
            return this.ModelResPath;
        }
	}
}
