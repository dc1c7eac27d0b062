/*
 * Configures a generic dispatcher for passive events. EventType holds comma-separated event ids,
 * which OnSave parses into EventTypeList. The other settings name the notifier, a bullet instance,
 * an int parameter and a value taken from the parent action. The single trigger fires once
 * dispatch completes, and the event type table numbers the events this action can send, including
 * 13 for an event that carries the parent parameter.
 */
namespace DRALEBEX
{
    using UnityEngine;
    using System.Collections.Generic;
    /****************************************
     * 说明：被动事件通用派发原子
     ***************************************/
    [System.Serializable]
    public class CommonDispatchEventActionInfo : EditorInfoNew 
    {
        public CommonDispatchEventActionInfo ()
        {
            mId = 4004;
            EventType = string.Empty;
            Notifier = string.Empty;
            EventType = string.Empty;
            EventTypeList = new List<int>();
            BulletEntity = string.Empty;
            SkillId1 = 0;
            ParantParam = string.Empty;
        }
        [ActionAttribute("被动事件集合", "coder", "EventType", E_EditType.INPUT)]
        public string EventType { get; set; }
        /// <summary>
        /// Has no attribute; it is rebuilt from EventType on every save.
        /// </summary>
        public List<int> EventTypeList { get; set; }
        [ActionAttribute("派发者", "coder", "Notifier", E_EditType.INPUT)]
        public string Notifier { get; set; }
        [ActionAttribute("子弹实例", "coder", "BulletEntity", E_EditType.INPUT)]
        public string BulletEntity { get; set; }
        [ActionAttribute("int参数", "coder", "SkillId1", E_EditType.INPUT)]
        public int SkillId1 { get; set; }
        [ActionAttribute("从父原子获取的参数", "coder", "ParantParam", E_EditType.INPUT)]
        public string ParantParam { get; set; }
        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]{"时机：",
                                                "1 派发完成时",
                                                "事件类型：",
                                                "6 凯妮莎开启狙击模式",
                                                "7 凯妮莎狙射击完成",
                                                "8 凯妮莎主动关闭狙击状态",
                                                "9 willo普攻弹道结束时",
                                                "10 技能切换成功",
                                                "11 停止某原子",
                                                "12 Ying分身时间到时",
                                                "13 抛出带父原子参数的事件",
                                                "14 4009触发子原子"
                                             };
                return explain;
             }	 
        }
        public override void OnSave()
        {
            base.OnSave();
            if (EventTypeList == null)
                EventTypeList = new List<int>();
            // Starting from a fresh empty list keeps ids from an earlier save out, so an unfilled
            // EventType saves as an empty list.
            EventTypeList = new List<int>();
            if(EventType.Filled())
            {
                // The comma-separated text is turned into ints by SplitToIntList, with ',' as the
                // separator.
                EventTypeList =EventType.SplitToIntList(',');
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
