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

using SGF.Network;
using SGF.Network.Sync;
using SGF.Setting;
using SGF.Timer;
#endif

using Vec3 = SGF.Physics.LFloat3;


namespace DRALEBEX
{
	/// <summary>
	/// 障碍原子
	/// </summary>
	[Serializable]
	public partial class ObstacleActionInfo : EditorInfoNew
	{
		public ObstacleActionInfo()
		{
			this.mId = 1031;
            this.StartPos = string.Empty;
            this.Effect =  string.Empty;
            this.Time =  Fix.ToFix(10);
            this.IsDivisional = false;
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
            base.OnSave();
            AddRes(this.Effect);
        }
        private void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }

        [Action("障碍出现位置（Vec3 逻辑）", "coder", "StartPos", DRALEBEX.E_EditType.INPUT)]
        public string StartPos {get; set;}

         [Action("障碍特效", "artist", "Effect", DRALEBEX.E_EditType.EFFECT)]
        public string Effect {get; set;}

         [Action("障碍持续时间", "coder", "Time", DRALEBEX.E_EditType.INPUT)]
        public LFixed Time {get; set;}

        [Action("环形障碍外半径", "coder", "Radius", DRALEBEX.E_EditType.INPUT)]
        public LFixed Radius { get; set; }

        [Action("环形障碍内半径", "coder", "InsideRadius", DRALEBEX.E_EditType.INPUT)]
        public LFixed InsideRadius { get; set; }

        [Action("是否区分敌我方", "coder", "IsDivisional", DRALEBEX.E_EditType.INPUT)]
        public bool IsDivisional { get; set; }

        [Action("限制目标", "coder", "TrapEntity", DRALEBEX.E_EditType.INPUT)]
        public string TrapEntity {get; set;}

        [Action("能否被事件停止", "coder", "TriggerStop", DRALEBEX.E_EditType.INPUT)]
        public bool TriggerStop {get; set;}
	}
}
