/*
 * Sends a configured list of notification events on one notifier when the node starts, in list
 * order. The notifier is a chosen entity's notifier, or the caster's when none is chosen. Before
 * dispatching, the node resolves an optional bullet entity and an optional parent parameter, which
 * some events carry as payload. Nothing further happens after Start.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class KOpCommonDispatchEvent : KInstantAction
    {
        /// <summary>
        /// 通用原子内派发消息
        /// </summary>
        public CommonDispatchEventActionInfo Model = null;
        private CommonActionParam mParam;
        private KernalEntity BulletEntity = null;
        public KOpCommonDispatchEvent()
        {
            Model = new CommonDispatchEventActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCommonDispatchEvent>(E_KActionType.KOpCommonDispatchEvent, "通用原子内派发事件");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as CommonDispatchEventActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            // An empty event list returns before any parameter is resolved.
            if (Model.EventTypeList.Count == 0)
            {
                return;
            }
            if (Model.BulletEntity.Filled())
            {
                SetParamValue(parent, Model.BulletEntity, out BulletEntity);
            }

            FastNotifier notifier = null;
            // If the configured entity resolves to null or has no notifier, no event is sent, and
            // the caster's notifier is not used in its place.
            if (Model.Notifier.Filled())
            {
                KernalEntity notifyKE = null;
                SetParamValue(parent, Model.Notifier, out notifyKE);
                if (notifyKE != null && notifyKE.KNotifier != null)
                {
                    notifier = notifyKE.KNotifier;
                }
            }
            else
            {
                notifier = SkillInfo.Entity.KNotifier;
            }
            if (Model.ParantParam.Filled())
            {
                // mParam is refreshed only when ParantParam is filled; the PARENT_PARAM case
                // checks the same flag before sending it.
                mParam = GetThisActionParam(parent, Model.ParantParam);
            }

            if (notifier != null)
            {
                DispatchEventHandle(notifier);
            }
        }

        private void DispatchEventHandle(FastNotifier not)
        {
            // Each entry is dispatched separately, so a repeated entry sends its event twice, and
            // ids with no matching case are ignored.
            for (int i = 0, length = Model.EventTypeList.Count; i < length; ++i)
            {
                switch (Model.EventTypeList[i])
                {
                    case (int)DispatchEvent.DE_KINESSA_OPEN_SNIPE:
                        {
                            not.DispatchCmd(BattleNotifyEventArguments.KINESSA_OPEN_SNIPE);
                            break;
                        }
                    case (int)DispatchEvent.DE_KINESSA_SHOOT_SNIPE:
                        {
                            not.DispatchCmd(BattleNotifyEventArguments.KINESSA_SHOOT_SNIPE);
                            break;
                        }
                    case (int)DispatchEvent.DE_KINESSA_CLOSE_SNIPE:
                        {
                            not.DispatchCmd(BattleNotifyEventArguments.KINESSA_CLOSE_SNIPE);
                            break;
                        }
                    case (int)DispatchEvent.DE_WILLO_PUGONG_END:
                        {
                            // The payload is null unless Model.BulletEntity was filled and
                            // resolved.
                            not.DispatchCmd(BattleNotifyEventArguments.WILLO_PUGONG_OVER, BulletEntity);
                            break;
                        }
                    case (int)DispatchEvent.DE_SKILL_CHANGE:
                        {
                            // The whole action info object is passed as the payload.
                            not.DispatchCmd(BattleNotifyEventArguments.CHANGE_SKILL, Model);
                            break;
                        }
                    case (int)DispatchEvent.DE_STOP_ACTION_BY_ID:
                        {
                            // Every KOpCommonCountDown listening for STOP_ACTION_NODE stops when
                            // this number equals its ActionID, and all of them stop when the
                            // number is 0.
                            not.DispatchCmdInt(BattleNotifyEventArguments.STOP_ACTION_NODE, Model.SkillId1);
                            break;
                        }
                    case (int)DispatchEvent.DE_YING_END:
                        {
                            not.DispatchCmd(BattleNotifyEventArguments.YING_TIME_OUT);
                            break;
                        }
                    case (int)DispatchEvent.DE_PARENT_PARAM:
                        {
                            if (Model.ParantParam.Filled())
                            {
                                // Without a filled ParantParam the same event is sent with no
                                // payload.
                                not.DispatchCmdParam(BattleNotifyEventArguments.DISPATCH_PARENT_PARAM, mParam);
                            }
                            else
                            {
                                not.DispatchCmd(BattleNotifyEventArguments.DISPATCH_PARENT_PARAM);
                            }
                            break;
                        }
                    case (int)DispatchEvent.DE_TRIGGER_SUB_ACTION:
                        {
                            // Sends this action's own SkillOrder as the integer payload.
                            not.DispatchCmdInt(BattleNotifyEventArguments.TRIGGER_SUB_ACTION, SkillOrder);
                            break;
                        }
                }
            }
        }

    }
}
