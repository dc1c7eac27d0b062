using UnityEngine;
using UnityEditor;
using System.Collections.Generic;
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
	public partial class MoveToTargetActionInfo : EditorInfoNew
	{
		public const int T_InitSignalInfo = 1;
		public const int T_Timeout = 2;

		public const int ID_SignalInfo = 1;
		public const int ID_Pos = 2;

		public MoveToTargetActionInfo()
		{
			this.mId = 3006;
            MoveSpeed = Fix.ToFix(7);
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
									 "   1:T_InitSignalInfo 初始化信号以后",
									 "   2:T_Tipping到了时间引爆",
									 "参数:",
									 "   1:ID_SignalInfo 获取SignalInfo对象",
                                    "   2:ID_Pos 获取召唤物当前的位置",
								 };
				return info;
			}
		}

		/// <summary>
		/// 召唤物速度
		/// </summary>
        [Action("移动速度", "designer", "MoveSpeed", DRALEBEX.E_EditType.INPUT)]
        public LFixed MoveSpeed {get; set;}

        /// <summary>
        /// 召唤物速度卡牌效果
        /// </summary>
        [Action("移动速度卡牌效果", "designer", "MoveSpeedCardEffect", DRALEBEX.E_EditType.INPUT)]
        public string MoveSpeedCardEffect {get; set;}

        /// <summary>
        /// 召唤物速度卡牌效果
        /// </summary>
        public List<int> MoveSpeedCardIDL {get; set;}

        [Action("追踪的目标", "designer", "ParamTracingTarget", DRALEBEX.E_EditType.INPUT)]
        public string ParamTracingTarget {get; set;}

        public override void OnSave()
        {
            base.OnSave();


            if (MoveSpeedCardIDL == null)
            {
                MoveSpeedCardIDL = new List<int>();
            }
            else
            {
                MoveSpeedCardIDL.Clear();
            }
            //召唤物速度卡牌效果
            if (MoveSpeedCardEffect.Filled())
            {
                MoveSpeedCardIDL = MoveSpeedCardEffect.SplitToIntList();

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
	}
}
