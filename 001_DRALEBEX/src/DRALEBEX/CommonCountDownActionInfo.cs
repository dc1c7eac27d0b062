/*
 * Holds the editor settings of a countdown action: its target, its duration, an optional UI, the
 * conditions that stop it, and the inherit and spread parameter lists, which pair up by position.
 * The two split arrays are built on the first read of either property and then cached. Split fills
 * both arrays at once. OnSave rebuilds CardEffectIDL from the CardEffect text.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    [System.Serializable]
    public class CommonCountDownActionInfo : EditorInfoNew
    {
        /// <summary>
        /// Matches timing id 5 in the help text below.
        /// </summary>
        public const int T_UpdateSelf = 5; // 更新自己的时机

        public CommonCountDownActionInfo()
        {
            mId = 1016;
            Target = string.Empty;
            CountDown = LFixed.zero;
            ShowUI = false;
            SetFiring = false;
            CardEffect = string.Empty;
            CardEffectIDL = new List<int>();
            // Both caches start as null, so the first read of either split property runs Split.
            mInheritParamList_Split = null;
            mSpreadParamList_Split = null;
            StatusBuffId = 0;
            NeedTriggerUpdateSelf = false;
            ForceStopWhenCasterDead = false;
            SaveKey = string.Empty;
            StopAssociatedKey = string.Empty;
        }

        public override string[] opportunityExplain
        {
            get
            {
                return new string[]
                {
                    "时机id：",
                    "    id = 1 : 倒计时开始时触发",
                    "    id = 2 : 倒计时结束时触发和被打断",
                    "    id = 3 : 倒计时完成时触发（被打断不触发）",
                    "    id = 4 : 被打断的时候触发",
                    "    id = 5 : UdpateSelf",
                    "备注 ：继承参数和传播参数 上下一一对应   "
                };
            }
        }

		/// opcode = 1016
        [ActionAttribute("是否触发每一帧的回调", "coder", "NeedTriggerUpdateSelf", E_EditType.INPUT)]
        public bool NeedTriggerUpdateSelf { get; set; } // 是否触发每一帧的回调
        
        [ActionAttribute("目标", "coder", "Target", E_EditType.INPUT)]
        public string Target { get; set; }                                          //目标
        [ActionAttribute("继承参数列表(传递 '|'分隔)", "coder", "InheritParamList", E_EditType.INPUT)]
        public string InheritParamList { get; set; } // 允许传入多个继承值
        [ActionAttribute("传播参数列表(传递 '|'分隔)", "coder", "SpreadParamList", E_EditType.INPUT)]
        public string SpreadParamList { get; set; } // 允许保存一个或者多个传播值.和继承参数的顺序对应.可以为none
        /// <summary>
        /// These caches are not refreshed when InheritParamList or SpreadParamList changes, so
        /// after the first read a changed list is only seen again once the field is set back to
        /// null.
        /// </summary>
        private string[] mInheritParamList_Split;
        private string[] mSpreadParamList_Split;
        /// <summary>
        /// Example: with InheritParamList "a|b" and SpreadParamList null, this returns ["a","b"]
        /// and SpreadParamList_Split returns an empty array. Index i of one array pairs with index
        /// i of the other.
        /// </summary>
        public string[] InheritParamList_Split
        {
            get
            {
                if (mInheritParamList_Split == null)
                {
                    Split();
                }
                return mInheritParamList_Split;
            }
        }

        public string[] SpreadParamList_Split
        {
            get
            {
                if (mSpreadParamList_Split == null)
                {
                    Split();
                }
                return mSpreadParamList_Split;
            }
        }

        /// <summary>
        /// Both arrays are always set together, so reading either property also fills the other. An
        /// empty, non-null list is split into one empty element: "".Split('|') gives [""], and
        /// "a||b" gives three entries, the middle one empty.
        /// </summary>
        private void Split()
        {
            // A null string gives an empty array.
            mInheritParamList_Split = InheritParamList == null ? new string[0] : InheritParamList.Split('|');
            mSpreadParamList_Split = SpreadParamList == null ? new string[0] : SpreadParamList.Split('|');
        }
        [ActionAttribute("倒计时", "designer", "CountDown", E_EditType.INPUT)]
        public LFixed CountDown { get; set; }                               //倒计时时间
        [ActionAttribute("是否显示倒计时UI", "designer", "ShowUI", E_EditType.INPUT)]
        public bool ShowUI { get; set; }                                    //是否显示倒计时UI
        [ActionAttribute("是否设置Firing", "designer", "SetFiring", E_EditType.INPUT)]
        public bool SetFiring { get; set; }                                 //是否设置Firing
        [ActionAttribute("从卡牌获取时间", "designer", "CardEffect", E_EditType.INPUT)]
        public string CardEffect { get; set; }                              //从卡牌获取的时间
        /// <summary>
        /// This has no ActionAttribute, so it is not edited directly; OnSave fills it from
        /// CardEffect.
        /// </summary>
        public List<int> CardEffectIDL { get; set; }                        //从卡牌获取的时间
        [ActionAttribute("能否被事件停止", "coder", "TriggerStop", E_EditType.INPUT)]
        public bool TriggerStop { get; set; }                               //是否能被事件停止
        [ActionAttribute("标记buff是否存在，不存在停止", "coder", "StatusBuffId", E_EditType.INPUT)]
        public int StatusBuffId { get; set; } //标记buff是否存在，不存在停止
        [ActionAttribute("当施法者死亡就停止", "coder", "ForceStopWhenCasterDead", E_EditType.INPUT)]
        public bool ForceStopWhenCasterDead { get; set; } // 当施法者死亡就停止
        [ActionAttribute("保存到技能vo", "coder", "SaveKey", E_EditType.INPUT)]
        public string SaveKey { get; set; }                             //保存到技能vo 可以为空
        [ActionAttribute("如果填了再结束时停止关联的原子", "coder", "StopAssociatedKey", E_EditType.INPUT)]
        public string StopAssociatedKey { get; set; }

        /// <summary>
        /// The list is first emptied, or created if it is null. When CardEffect is filled, it is
        /// then replaced by the list SplitToIntList returns. As a result, an unfilled CardEffect
        /// always leaves an empty list. Because Clear works on the existing list object, any other
        /// holder of that list sees it emptied too.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();
            if (CardEffectIDL == null)
            {
                CardEffectIDL = new System.Collections.Generic.List<int>();
            }
            else
            {
                CardEffectIDL.Clear();
            }

            if (CardEffect.Filled())
            {
                CardEffectIDL = CardEffect.SplitToIntList();
            }
        }

        /// <summary>
        /// Adds a non-empty name to mSkillRes and passes it to AddSkillEffectConfig.
        /// </summary>
        private void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }
}
