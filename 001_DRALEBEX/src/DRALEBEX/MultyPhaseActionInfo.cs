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
	/// <summary>
	/// 分段原子，可传递的buff信息在decParam中
	/// </summary>
	[Serializable]
	public partial class MultyPhaseActionInfo : EditorInfoNew
	{
		public MultyPhaseActionInfo()
		{
			this.mId = 1012;
			this.SignBuffId = 0;
			this.EndCount = 0;
			this.IsResetSignBuff = false;
            ECCardEffectList = new List<int>();
            this.IntervalTime = LFixed.zero;
            this.ITCardEffect = string.Empty;
            this.ITCardEffectList = new List<int>();
            this.IsForceResetPhaseInfo = false;
            this.TriggerEventType = string.Empty;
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
									 "   id = 1 : 开始执行技能时触发",
									 "   id = 2 : 整个阶段结束时触发",
									 "   id = 3 : 添加标记BUFF",
									 "   id = 4 : 移除标记BUFF",
									 "   id = 5 : 移除标记BUFF,不管有无BUFF"
								 };
				return info;
			}
		}


        [Action("阶段标记buff", "designer", "SignBuffId", DRALEBEX.E_EditType.INPUT)]
        public int SignBuffId { get; set; }

		/// <summary>
		/// 第几次结束
		/// </summary>
        [Action("触发一定次数后结束", "designer", "EndCount", DRALEBEX.E_EditType.INPUT)]
        public int EndCount { get; set; }

        /// <summary>
        /// 技能触发一定次数结束卡牌效果
        /// </summary>
        [Action("触发一定次数后结束卡牌效果", "designer", "EndCountCardEffect", DRALEBEX.E_EditType.INPUT)]
        public string EndCountCardEffect { get; set; }

		/// <summary>
        /// 技能触发一定次数结束卡牌效果
		/// </summary>
        public List<int>  ECCardEffectList { get; set; }

		/// <summary>
		/// 是否要重置标记
		/// </summary>
        [Action("是否需要重置时间", "designer", "IsResetSignBuff", DRALEBEX.E_EditType.INPUT)]
        public bool IsResetSignBuff { get; set; }
       

         /// <summary>
         /// 每段间隔时间
		/// </summary>
        [Action("每段间隔时间", "designer", "IntervalTime", DRALEBEX.E_EditType.INPUT)]
        public LFixed IntervalTime { get; set; }

		/// <summary>
        /// 每段间隔时间卡牌效果
        /// </summary>
        [Action("每段间隔时间卡牌效果", "designer", "ITCardEffect", DRALEBEX.E_EditType.INPUT)]
        public string ITCardEffect { get; set; }


        /// <summary>
        /// Reset的时候是否强制Reset多段信息
        /// </summary>
        [Action("Reset的时候是否强制Reset多段信息", "coder", "IsForceResetPhaseInfo", DRALEBEX.E_EditType.INPUT)]
        public bool IsForceResetPhaseInfo { get; set; }

        /// <summary>
        /// 匹配的消息类型
        /// </summary>
        [Action("匹配的消息类型", "coder", "TriggerEventType", DRALEBEX.E_EditType.INPUT)]
        public string TriggerEventType { get; set; }

        /// <summary>
		/// 每段间隔时间卡牌效果
		/// </summary>
        public List<int>  ITCardEffectList { get; set; }

        public override void OnSave()
        {
            base.OnSave();
    
            if (ECCardEffectList == null)
            {
                ECCardEffectList = new List<int>();
            }
            else
            {
                ECCardEffectList.Clear();
            }
            //技能触发一定次数结束卡牌效果
            if (EndCountCardEffect.Filled())
            {
                ECCardEffectList = EndCountCardEffect.SplitToIntList(',');

            }

            if (ITCardEffectList == null)
            {
                ITCardEffectList = new List<int>();
            }
            else
            {
                ITCardEffectList.Clear();
            }
            //每段间隔时间卡牌效果
            if (ITCardEffect.Filled())
            {
                ITCardEffectList = ITCardEffect.SplitToIntList(',');

            }
         }
	}
}
