/*
 * Holds the settings for a passive talent event step with ID 4013. Its event types are entered as
 * comma-separated text. OnSave rebuilds EventTypeList from that text, so the list always reflects
 * the latest save. The editor text lists event types 1 to 3 and handling kinds 1 and 2.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    [Serializable]
    public class TalentEventInfo : EditorInfoNew
    {
        [ActionAttribute("被动事件集合", "coder", "EventType", DRALEBEX.E_EditType.INPUT)]
        public string EventType { get; set; }
        /// <summary>
        /// This has no ActionAttribute, so it is not edited directly. It is derived from EventType
        /// during OnSave.
        /// </summary>
        public List<int> EventTypeList { get; set; }

        public TalentEventInfo()
        {
            mId = 4013;
            EventTypeList = new List<int>();
            EventType = string.Empty;
        }
        public override string[] opportunityExplain
        {
            get
            {
                string[] s = new string[]{"时机：",
                    "   1 条件符合触发被动效果",
                    "事件类型：", 
                    "   1 命中", 
                    "   2 参与击杀",
                    "   3 进入隐身状态",
                    "触发处理：",
                    "   1 减少cd",
                    "   2 回复能量"
                };
                return s;
            }
        }

        public override void OnSave()
        {
            base.OnSave();
            if(EventTypeList == null)
            {
                EventTypeList = new List<int>();
            }
            // The list is replaced with a fresh empty one before parsing, so empty text leaves an
            // empty list rather than the previous contents.
            EventTypeList = new List<int>();
            if (StringExt.Filled(EventType))
            {
                // Splits on commas into ints. For example, "1,3" gives [1, 3], meaning hit and
                // entering stealth.
                EventTypeList = StringExt.SplitToIntList(EventType, ',');
            }
        }
    }
}
