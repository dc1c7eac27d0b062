/*
 * Subscribes this action to events on the skill entity's notifier while it runs. Start calls
 * SetEvent(true) and Reset calls SetEvent(false). SetEvent walks Model.EventTypeList and, for each
 * HURT entry, registers or removes this action for the local hurt event. UpdateSelf and OnMessage
 * defer entirely to the base class. For ID_1, GetParentActionParam exposes the skill's entity.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KOpTalentEvent : KBaseAction
    {
        public TalentEventInfo Model;

        public KOpTalentEvent()
        {
            Model = new TalentEventInfo();
            this.SetEditorInfo(Model);

        }
        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpTalentEvent>(ActionIndex.ACTION_TALENT_EVENT, "天赋事件监听");
        }
        protected override void OnEditorInfoChange()
        {
            base.OnEditorInfoChange();
            Model = this.EditorInfo as TalentEventInfo;

        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            SetEvent(true);
        }

        protected override void Reset()
        {
            base.Reset();
            // Removal walks the same EventTypeList as registration, so Reset undoes exactly what
            // Start added as long as the list is unchanged in between.
            SetEvent(false);
        }

        protected override KActionResult UpdateSelf()
        {
            return base.UpdateSelf();
        }

        public override void OnMessage(ref EventArgumentsF e)
        {
            base.OnMessage(ref e);

        }

        /// <summary>
        /// 设置事件监听
        /// </summary>
        private void SetEvent(bool enable)
        {
			FastNotifier nt = SkillInfo.Entity.KNotifier;
            //主事件
            if (nt != null)
            {
                List<int> EventTypeList = Model.EventTypeList;
                for (int i = 0, count = EventTypeList.Count; i < count; ++i)
                {
                    int eventType = EventTypeList[i];
                    switch (eventType)
                    {
                        case EventConst.HURT:
                            if (enable)
                            {
                                nt.Regist(LocalEventType.local_get_hurt, this);
                            }
                            else
                            {
                                nt.Remove(LocalEventType.local_get_hurt, this);
                            }
                            break;
                        default:
                            // Inside the for loop, continue skips any entry other than HURT and
                            // moves on to the next list item.
                            continue;
                    }
                }
            }
        }

        /// <summary>
        /// 触发
        /// </summary>
        private void OnTrigger(ref  EventArgumentsF e)
        { 
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam param = new CommonActionParam();

            switch (id)
            {
                // Only ID_1 fills O, with the skill's entity. Other ids get an empty param.
                case ActionEvent.EVENT_ACT_TALENT_EVENT_LOGIC_ID_1: param.O = SkillInfo.Entity; break;
            }

            return param;
        }
    }
}
