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
	/// 简易命中原子
	/// </summary>
	[Serializable]
	public partial class MomentBulletActionInfo : EditorInfoNew
	{
		public MomentBulletActionInfo()
		{
			this.mId = 1008;
			this.Effect = String.Empty;
			this.time = LFixed.zero;
			this.Start_RemoveY = false;
			this.StartDelta = Serializable_Vector3.zero;
			this.Target_RemoveY = false;
			this.TargetDelta = Serializable_Vector3.zero;
			this.UseDynamicTime = false;
            this.MaxDistance = LFixed.zero;
            this.WaitEffectEnd = false;
            this.Target_Middle = false;
		}

		/// <summary>
		/// 时机说明
		/// </summary>
		public override string[] opportunityExplain
		{
			get
			{
				string[]  info = {
									 "时机id:",
									 "   id = 1 : 击中时",
									 "参数id:",
									 "   id = 1 : 开始位置(继承表现)",
									 "   id = 2 : 目标Desc",
                                    "   id = 3 : 目标位置（V3）"
								 };
				return info;
			}
		}

		public override void OnSave()
		{
			base.OnSave ();
			AddRes (this.Effect);
			AddRes (this.Effect2);
		}

		private void AddRes(string resName)
		{
			if (resName.Filled())
			{
				mSkillRes.Add (resName);
				AddSkillEffectConfig (resName);
			}
		}

        [Action("开始位置(V3表现)", "coder", "StartPos", DRALEBEX.E_EditType.INPUT)]
        public string StartPos {get; set;}

        [Action("目标(Desc)", "coder", "Target", DRALEBEX.E_EditType.INPUT)]
        public string Target {get; set;}

        [Action("特效路径", "artist", "Effect", DRALEBEX.E_EditType.EFFECT)]
        public string Effect {get; set;}

        [Action("敌方特效路径", "artist", "Effect2", DRALEBEX.E_EditType.EFFECT)]
        public string Effect2 {get; set;}

        [Action("命中时间", "designer", "time", DRALEBEX.E_EditType.INPUT)]
        public LFixed time {get; set;}

        [Action("开始位置是否消除Y", "designer", "Start_RemoveY", DRALEBEX.E_EditType.INPUT)]
        public bool Start_RemoveY {get; set;}

        [Action("开始位置相对偏移", "designer", "StartDelta", DRALEBEX.E_EditType.INPUT)]
        public Serializable_Vector3 StartDelta {get; set;}

        public Vec3 StartDelta_V3 {get{return this.StartDelta.Get();}}

        [Action("是否跟随创建者", "designer", "IsAttachToCreator", DRALEBEX.E_EditType.INPUT)]
        public bool IsAttachToCreator {get; set;}

        [Action("目标位置是否指向身体中间（body2）", "designer", "Target_Middle", DRALEBEX.E_EditType.INPUT)]
        public bool Target_Middle {get; set;}

        [Action("目标位置是否消除Y", "designer", "Target_RemoveY", DRALEBEX.E_EditType.INPUT)]
        public bool Target_RemoveY {get; set;}

        [Action("目标位置相对偏移", "designer", "TargetDelta", DRALEBEX.E_EditType.INPUT)]
        public Serializable_Vector3 TargetDelta {get; set;}

        [Action("是否使用动态时间", "designer", "UseDynamicTime", DRALEBEX.E_EditType.INPUT)]
        public bool UseDynamicTime {get; set;}

        [Action("是否等待特效结束才结束原子", "designer", "WaitEffectEnd", DRALEBEX.E_EditType.INPUT)]
        public bool WaitEffectEnd {get; set;}

        [Action("弹道最远距离", "designer", "MaxDistance", DRALEBEX.E_EditType.INPUT)]
        public LFixed MaxDistance {get; set;}

        public Vec3 TargetDelta_V3 {get{return this.TargetDelta.Get();}}
	}
}
