/*
 * Configures a generic passive action that listens for events. EventType and CardID are
 * comma-separated text set in the editor, and OnSave turns them into the integer lists
 * EventTypeList and CardIds. The other settings are a cooldown time, a talent id, an accumulated
 * damage value, a flag for creating child actions from a skill entry, and a message type to match.
 * opportunityExplain lists the trigger ids, the parameter ids an event can carry and the numbered
 * event types that EventType refers to.
 */
namespace DRALEBEX
{
    using UnityEngine;
    using System.Collections.Generic;
    /****************************************
     * 说明：通用接受事件的原子
     ***************************************/
    [System.Serializable]
    public class CommonAcceptEventActionInfo : EditorInfoNew 
    {

        public CommonAcceptEventActionInfo()
        {
            mId = 4002;
            EventTypeList = new List<int>();
            EventType = string.Empty;
            CDTime = LFixed.zero;
            TalentID =(int)LFixed.zero;
            CardIds = new List<int>();
            AddToEntry = false;
            DamageValue =LFixed.zero;
            TriggerEventType = string.Empty;
        }
        [ActionAttribute("被动事件集合", "coder", "EventType", E_EditType.INPUT)]
        public string EventType { get; set; }
        /// <summary>
        /// Carries no ActionAttribute; its content comes from EventType each time OnSave runs.
        /// </summary>
        public List<int> EventTypeList { get; set; }
        [ActionAttribute("被动计时时长", "coder", "CDTime", E_EditType.INPUT)]
        public LFixed CDTime { get; set; }
        [ActionAttribute("SkillEntry创建子原子", "coder", "AddToEntry", E_EditType.INPUT)]
        public bool AddToEntry { get; set; }
        [ActionAttribute("卡牌ID集合", "coder", "CardID", E_EditType.INPUT)]
        public string CardID { get; set; }
        [ActionAttribute("天赋ID", "coder", "TalentID", E_EditType.INPUT)]
        public int TalentID { get; set; }
        [ActionAttribute("伤害累计值", "coder", "DamageValue", E_EditType.INPUT)]
        public LFixed DamageValue { get; set; }
        /// <summary>
        /// Also carries no attribute; OnSave fills it from CardID.
        /// </summary>
        public List<int> CardIds { get; set; }
        [ActionAttribute("匹配的消息类型", "coder", "TriggerEventType", E_EditType.INPUT)]
        public string TriggerEventType { get; set; }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]{
                    "时机：",
                    "   1 条件符合触发被动效果",
                    "   2 卡牌检测通过",
                    "   3 CDOK",
                    "   4 每帧执行", 
                    "   5 收到了特定的事件的时候", 
                    "参数：",
                    "   1 技能释放者(DescInfo)",
                    "   2 死亡信息DeadMsg",
                    "   3 事件传出的参数 object",
                    "   4 事件传出的参数 LFixed",
                    "   5 事件传出的参数 int",
                    "   6 事件传出的参数 Vec3",
                    "  7 事件传出的参数 DescInfo",
                    "   8 被击杀者复活时间 LFixed",
                    "   9 替换的技能id int",
                    "   10 伤害事件信息",
                    "   12 事件传出的参数 CommonActionParam",
                    "事件类型：",
                    "   1 维克多冲刺技能停止时",
                    "   2 某一技能击杀英雄",
                    "   3 生命危及",
                    "   4 离开隐身状态",
                    "   5 普攻造成暴击时",
                    "   6 凯妮莎开启狙击模式",
                    "   7 凯妮莎狙射击",
                    "   8 凯妮莎主动关闭狙击模式",
                    "   9 死亡",
                    "   10 换弹完成前",
                    "   11 受到非持续性伤害时(夜鹰潜行技能)",
                    "   12 参与击杀",
                    "   13 复活（仅自动复活）",
                    "   14 抵挡伤害buff(90)被打爆或持续时间到时 ",
                    "   15 累计够一定伤害时触发 ",
                    "   16 buff叠满层触发",
                    "   17 子弹碰到物体消弭时",
                    "   18 技能伤害别人时",
                    "   19 被别人击中时",
                    "   20 willo普攻弹道结束时",
                    "   21 技能切换改变时",
                    "   22 英雄死亡时（不一定是技能释放者造成，目前赛丽丝卡牌用到）",
                    "   23 受到伤害时（不一定是技能释放者造成，目前赛丽丝卡牌用到）",
                    "   24 护甲buff(36)被打爆或持续时间到时 ",
                    "   25 Ying分身时间到时 ",
                    "   26 4004主动抛出事件，参数为parent传参 ",
                    "   27 进入隐身 ",
                };
                return explain;
            }
        }
        /// <summary>
        /// Trigger id 5 in the table, "when a specific event is received", which is the case that
        /// TriggerEventType is matched against.
        /// </summary>
        public const int T_MATCH_MESSAGE_TYPE = 5;

        public override void OnSave()
        {
            base.OnSave();
            if (EventTypeList == null)
                EventTypeList = new List<int>();
            // The list is replaced with a new empty one before parsing, so no ids from an earlier
            // save survive, and an unfilled EventType leaves the list empty.
            EventTypeList = new List<int>();
            if(EventType.Filled())
            {
                // The text is turned into ints by SplitToIntList, with ',' as the separator.
                EventTypeList =EventType.SplitToIntList(',');
            }
            if(CardIds ==null)
            {
                CardIds = new List<int>();
            }
            // Clearing first means an unfilled CardID leaves CardIds empty instead of keeping the
            // ids from the last save; a filled CardID replaces the list with a new one from
            // SplitToIntList.
            CardIds.Clear();
            if(CardID.Filled())
            {
                CardIds = CardID.SplitToIntList(',');
            }
            
        }
        void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }
}
