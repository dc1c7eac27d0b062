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
	public partial class PersistentlyCircleCheckingActionInfo : EditorInfoNew
	{
		public const int T_HitTarget = 1;

        public const int ID_HitPoint = 1;
		public const int ID_TargetList = 2;

		public PersistentlyCircleCheckingActionInfo()
		{
			this.mId = 3009;
            Radius = Fix.ToFix(1.5);
            ParamID_SignalInfo = string.Empty;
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
									 "   1: T_HitTarget 碰撞到目标的时候",
									 "参数:",
									 "   1: ID_HitPoint （Vec3）碰撞时的坐标",
                                    "   2: ID_TargetList （CelGrid.TriggerContentList）"
								 };
				return info;
			}
		}

        [Action("检测半径", "designer", "Radius", DRALEBEX.E_EditType.INPUT)]
        public LFixed Radius {get; set;}

        [Action("获取SignalInfo的ID", "coder", "ParamID_SignalInfo", DRALEBEX.E_EditType.INPUT)]
        public string ParamID_SignalInfo {get; set;}

        [Action("是否撞墙", "coder", "CheckWall", DRALEBEX.E_EditType.INPUT)]
        public bool CheckWall {get; set;}

        [Action("是否检测边缘", "coder", "CheckEdge", DRALEBEX.E_EditType.INPUT)]
        public bool CheckEdge {get; set;}

        [Action("是否检测障碍", "coder", "CheckBarrier", DRALEBEX.E_EditType.INPUT)]
        public bool CheckBarrier {get; set;}

        [Action("是否检测队友", "coder", "CheckTeamate", DRALEBEX.E_EditType.INPUT)]
        public bool CheckTeamate {get; set;}

        [Action("是否检测敌人", "coder", "CheckEnemies", DRALEBEX.E_EditType.INPUT)]
        public bool CheckEnemies {get; set;}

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
