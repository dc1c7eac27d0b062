/*
 * Runs a timed phase. Start resolves a target, copies selected parent parameters into its own
 * table, optionally adjusts the duration by a card value, starts a timer and fires PHASE_START.
 * Each UpdateSelf keeps the node running until one of four things happens: the timer fires, a stop
 * message arrives, the node is forced to stop, or a required status buff is gone from the target.
 * The timer callback fires TIMEOUT and END. The instance can be published in the user status under
 * SaveKey. Reset undoes the notifier registrations, clears the UI timer and force-stops any action
 * saved under StopAssociatedKey.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace DRALEBEX
{
    public class KOpCommonCountDown : KBaseAction
    {
        static int tic = 0;

        public CommonCountDownActionInfo Model = null;
        /// <summary>
        /// Created once in the constructor, so every Start passes the same delegate to SetTimeout
        /// instead of creating a new one.
        /// </summary>
        private System.Action<ITimerContext> mOnTimeOut;
        /// <summary>
        /// Parameters re-exposed to child nodes, keyed by the numbers listed in SpreadParamList.
        /// </summary>
        protected Dictionary<int, CommonActionParam> actionParamDic = new Dictionary<int, CommonActionParam>();
        /// <summary>
        /// Timer handle; -1 means no timer is pending because it was not started, has already fired
        /// or was cancelled.
        /// </summary>
        private int mTimeout = -1;

        private KernalEntity mTarget = null;

        private LFixed mRemainTime = LFixed.zero;

        /// <summary>
        /// Set by a stop message; it makes the next UpdateSelf finish the node.
        /// </summary>
        private bool mTriggerStopped = false;
        public KOpCommonCountDown()
        {
            Model = new CommonCountDownActionInfo();
            SetEditorInfo(Model);
            mOnTimeOut = this.OnTimeOut;
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCommonCountDown>(E_KActionType.KOpCommonCountDown, "倒计时阶段");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as CommonCountDownActionInfo;
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            if (Model.SaveKey.Filled())
            {
                KUserStatus usrStatus = SkillInfo.GetUserStatus();
                // Publishes this instance so other nodes and Reset can find it by key; a later
                // instance saved under the same key replaces it.
                usrStatus[Model.SaveKey] = this;
            }
            if (Model.ForceStopWhenCasterDead)
            {
                // Listens on the caster's notifier for message type "1", which OnMessage turns
                // into a stop.
                SkillInfo.Entity.KNotifier.Regist("1", this);
            }
            // InitParam must run first because mTarget is needed for the stop-message registration
            // below and for the status-buff check in UpdateSelf.
            this.InitParam(prevNode);
            LFixed TimeEnd = Model.CountDown;
            //计算卡牌
            if(Model.CardEffect.Filled() && Model.CardEffectIDL != null && Model.CardEffectIDL.Count > 0)
            {
                int cardId = Model.CardEffectIDL[0];
                // Only the first card id is used; the lookup receives the configured duration, and
                // its result becomes the duration.
                TimeEnd = KCache.CardUtil.GetCardValue(cardId, SkillInfo.Entity, TimeEnd);
            }

            mTimeout = SetTimeout(mOnTimeOut, TimeEnd);
            if (Model.ShowUI)
            {
                mRemainTime = TimeEnd;
                // Remaining and total skill time start out equal, and UpdateSelf then counts the
                // remaining time down.
                SkillInfo.SetRemainSkillTime(TimeEnd);
                SkillInfo.SetTotalSkillTime(TimeEnd);
            }
            if (Model.TriggerStop && mTarget != null)
            {
                mTarget.KNotifier.Regist(BattleNotifyEventArguments.STOP_ACTION_NODE, this);
            }
            EventTiming((int)CountDownPhase.PHASE_START);
        }
        public override void OnMessage(ref EventArgumentsF e)
        {
            if (e.type == BattleNotifyEventArguments.STOP_ACTION_NODE)
            {
                int actionOrder = (int)((e.param) as IntValue);
                // An order of 0 stops every listening countdown, and any other value stops only
                // the countdown whose ActionID matches, as sent by STOP_ACTION_BY_ID in
                // KOpCommonDispatchEvent. Cancelling the timer here keeps OnBeforeReset from
                // firing TIMEOUT and STOP.
                if (actionOrder == 0 || Model.ActionID == actionOrder)
                {
                    mTriggerStopped = true;
                    RemoveTimeout(mTimeout);
                    mTimeout = -1;
                }
            }
            else if (e.type == "1")
            {
                // Unlike the stop message, this leaves the timer pending, so OnBeforeReset still
                // fires TIMEOUT and STOP.
                mTriggerStopped = true;
            }
        }

        private void InitParam(KBaseAction parent)
        {
            if(Model.Target.Filled())
            {
                SetParamValue(parent, Model.Target, out mTarget);
            }
            else
            {
                mTarget = SkillInfo.Entity;
            }

            // Pairs the two split lists by position: entry i of SpreadParamList gives the key
            // under which the parent parameter named by entry i of InheritParamList is stored.
            // Non-numeric keys are skipped, and a repeated key keeps the last pairing. Example:
            // inherit "A,B" with spread "0,0" stores B's parameter under 0.
            if (Model.InheritParamList.Filled() && Model.SpreadParamList.Filled())
            {
                // The loop stops at the end of the shorter list.
                for (int i = 0; i < Model.InheritParamList_Split.Length && i < Model.SpreadParamList_Split.Length; ++i)
                {
                    int index;
                    if (int.TryParse(Model.SpreadParamList_Split[i], out index))
                    {
                        if (!actionParamDic.ContainsKey(index))
                        {
                            actionParamDic.Add(index, GetThisActionParam(parent, Model.InheritParamList_Split[i]));
                        }
                        else
                        {
                            actionParamDic[index] = GetThisActionParam(parent, Model.InheritParamList_Split[i]);
                        }
                    }
                }
            }
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            // An id that InitParam never stored makes the dictionary indexer throw
            // KeyNotFoundException.
            return actionParamDic[id];
        }

        protected override void Reset()
        {
            base.Reset();
            KUserStatus usrStatus = SkillInfo.GetUserStatus();
            if (Model.SaveKey.Filled())
            {
                // Clears the slot only while it still points at this instance, so a newer
                // countdown saved under the same key is left in place.
                KOpCommonCountDown save = usrStatus[Model.SaveKey] as KOpCommonCountDown;
                if (save == this)
                {
                    usrStatus[Model.SaveKey] = null;
                }
            }
            if(Model.StopAssociatedKey.Filled())
            {
                // Ends the action another node published under StopAssociatedKey, so its lifetime
                // is tied to this countdown.
                KBaseAction action= usrStatus[Model.StopAssociatedKey] as KBaseAction;
                if (action!=null )
                {
                    action.ForceStop();
                    
                }
            }
            if (Model.ForceStopWhenCasterDead)
            {
                SkillInfo.Entity.KNotifier.Remove("1", this);
            }
            mTriggerStopped = false;
            if (mTarget != null && mTarget.KNotifier != null)
            {
                mTarget.KNotifier.Remove(BattleNotifyEventArguments.STOP_ACTION_NODE, this);
            }
            mTarget = null;
            if (Model.ShowUI)
            {
                mRemainTime = LFixed.zero;
                SkillInfo.SetRemainSkillTime(LFixed.zero);
                SkillInfo.SetTotalSkillTime(LFixed.zero);
            }
        }

        protected override void OnBeforeReset()
        {
            // A still-pending timer means the countdown ended early; the timer is cancelled, and
            // TIMEOUT then STOP fire in place of the END the callback would have sent.
            if (mTimeout >= 0)
            {
                RemoveTimeout(mTimeout);
                mTimeout = -1;
                EventTiming((int)CountDownPhase.PHASE_TIMEOUT);
                EventTiming((int)CountDownPhase.PHASE_STOP);
            }
        }

        protected override KActionResult UpdateSelf()
        {
            if(ForcedStoped)
            {
                return KActionResult.FINISHED;
            }
            if (mTriggerStopped)
            {
                return KActionResult.FINISHED;
            }
            // The timer callback sets the handle to -1, so a fired timeout finishes the node on
            // the next update.
            if (mTimeout < 0)
            {
                return KActionResult.FINISHED;
            }
            // A positive StatusBuffId makes the countdown last only while the target still carries
            // that buff.
            if (Model.StatusBuffId > 0)
            {
                if (mTarget != null && mTarget.Model != null && !mTarget.Model.AllBuffs.HasBuff(Model.StatusBuffId))
                {
                    return KActionResult.FINISHED;
                }
            }
            if (Model.ShowUI)
            {
                // Remaining time drops by one frame's time on each running update.
                mRemainTime -= GameConfig.FTime;
                SkillInfo.SetRemainSkillTime(mRemainTime);
            }
            if (Model.SetFiring)
            {
                // The firing flag is set again on every running update, not just once.
                SkillInfo.mFiring = true;
            }
            if(Model.NeedTriggerUpdateSelf)
            {
                EventTiming((int)CountDownPhase.PHASE_UPDATE);
            }
            return KActionResult.CONTINUE;
        }

        private void OnTimeOut(ITimerContext ti)
        {
            // Clearing the handle first lets UpdateSelf finish and stops OnBeforeReset from
            // cancelling the timer or firing TIMEOUT a second time.
            mTimeout = -1;
            EventTiming((int)CountDownPhase.PHASE_TIMEOUT);
            EventTiming((int)CountDownPhase.PHASE_END);
        }
    }
}
