/*
 * Keeps a summon for a limited time and removes it once the time runs out, or finishes early when
 * the summon dies. Start resolves the summon and duration from the parent's parameters, subscribes
 * to death events on the summon and optionally its master, and arms a timeout; a death message and
 * the timeout both set mFinished, which UpdateSelf turns into FINISHED. The summon's model ID is
 * captured at Start and compared before removal and on each update, so a changed ID ends the
 * action without removing anything.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    public class KOpSummonRemoveLogic : KBaseAction
    {
        public SummonRemoveLogicActionInfo Model;

        /// <summary>
        /// Lifetime before the timeout; at or below LFixed.kEpsilon no timeout is armed and only a
        /// death ends the action.
        /// </summary>
        private LFixed mDuring = LFixed.zero;
        private KernalEntity mSummon;

        /// <summary>
        /// Model ID of the summon at Start, used to tell whether mSummon still has the same ID.
        /// </summary>
        private int mSummonID;
        private bool mFinished;

        /// <summary>
        /// Handle returned by SetTimeout, or -1 once the timeout has fired or the action is reset.
        /// </summary>
        private int mTimeoutInfo;
        /// <summary>
        /// Both callbacks are cached as delegates in the constructor so each registration reuses
        /// one instance.
        /// </summary>
        private Action<KernalEntity> mSummonDead;
        private Action<ITimerContext> mOnTimeout;
        public KOpSummonRemoveLogic()
        {
            Model = new SummonRemoveLogicActionInfo();
            this.SetEditorInfo(Model);
            mSummonDead = OnSummonDead;
            mOnTimeout = OnTimeout;
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpSummonRemoveLogic>(E_ActionType.A_SUMMON_REMOVE_LOGIC,"延迟移除召唤物逻辑");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as SummonRemoveLogicActionInfo;
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);

            InitParam(prevNode);
            SetEvents(true);
            if (mDuring > LFixed.kEpsilon)
            {
                mTimeoutInfo = SetTimeout(mOnTimeout,mDuring);
            }
        }

        private void InitParam(KBaseAction parent)
        {
            SetParamValue(parent,Model.ParamSummonDesc,out mSummon);
            mSummonID = mSummon.Model.ID;

            // Model.During, when positive, overrides the parent's duration. Example: ParentDuring
            // gives 5 and During is 2, so the summon lasts 2; with During 0 it lasts 5.
            if (Model.ParentDuring.Filled())
            {
                SetParamValue_Fixed(parent,Model.ParentDuring,out mDuring);
            }

            if (Model.During > LFixed.kEpsilon)
            {
                mDuring = Model.During;
            }
        }
        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam result = new CommonActionParam();
            switch (id)
            {
                case 1: result.O = mSummon; break;
                case 2: result = mSummon.Transform.position;break;
            }
            return result;
        }
        #region 监听召唤物死亡
        /// <summary>
        /// Registers or removes this action for ENTITY_DEAD and local_real_dead on the summon, and
        /// on its master when IsRemoveOnMaster is set; removing always unregisters from both
        /// entities.
        /// </summary>
        private void SetEvents(bool isAdd)
        {
            KernalEntity self = mSummon;
            KernalEntity p = self.ParentEntity.Lock();
            if(isAdd)
            {
                self.KNotifier.Regist(E_EntityEvent.ENTITY_DEAD, this);
                self.KNotifier.Regist(LocalEventType.local_real_dead, this);
                if (Model.IsRemoveOnMaster)
                {
                    p.KNotifier.Regist(E_EntityEvent.ENTITY_DEAD, this);
                    p.KNotifier.Regist(LocalEventType.local_real_dead, this);
                }
            }
            else
            {
                self.KNotifier.Remove(E_EntityEvent.ENTITY_DEAD, this);
                self.KNotifier.Remove(LocalEventType.local_real_dead, this);
                p.KNotifier.Remove(E_EntityEvent.ENTITY_DEAD, this);
                p.KNotifier.Remove(LocalEventType.local_real_dead, this);
            }
        }
        /// <summary>
        /// Any ENTITY_DEAD fires EnterStick first; then every message is passed to OnSummonDead
        /// with its param, which ignores anything but the tracked summon.
        /// </summary>
        public override void OnMessage(ref EventArgumentsF e)
        {
            base.OnMessage(ref e);
            if (e.type == E_EntityEvent.ENTITY_DEAD)
            {
                EventTiming((int)KE_EventTiming.EET_EnterStick);
            }
            mSummonDead(e.param as KernalEntity);
        }

        /// <summary>
        /// Marks the action finished and unsubscribes before firing Status2 and EnterFloor, then
        /// drops the reference so Reset does not unsubscribe or remove it again.
        /// </summary>
        private void OnSummonDead(KernalEntity se)
        {
            if (se != mSummon)
            {
                return;
            }

            mFinished = true;
            SetEvents(false);
            this.EventTiming((int)KE_EventTiming.EET_Status2);
            this.EventTiming((int)KE_EventTiming.EET_EnterFloor);
            mSummon = null;
        }
        #endregion

        /// <summary>
        /// Unsubscribes, and removes the summon through the caster's summon info only while its ID
        /// still matches the one from Start; either way the action is marked finished.
        /// </summary>
        private void RemoveSummon()
        {       
            KernalEntity s = mSummon;
            if (s != null)
            {
                SetEvents(false);
                if (s.Model.ID == mSummonID)
                {
                    SkillInfo.Parent.SummonInfo.RemoveSummon(s, true, false);
                }

                mSummon = null;

            }
            mFinished = true;
        }
        /// <summary>
        /// Fires Status1 and EnterFloor and then removes the summon, but only if a death has not
        /// already finished the action.
        /// </summary>
        private void OnTimeout(ITimerContext ti)
        {
            if (!mFinished)
            {
                EventTiming((int)KE_EventTiming.EET_Status1);
                this.EventTiming((int)KE_EventTiming.EET_EnterFloor);
                RemoveSummon();
            }
            mTimeoutInfo = -1;
        }

        /// <summary>
        /// With a summon still tracked, unsubscribes and, when IsRemoveByReset is set, removes it;
        /// the fields then return to their empty values.
        /// </summary>
        protected override void Reset()
        {
            base.Reset();
            if (mSummon != null)
            {
                SetEvents(false);
                if (Model.IsRemoveByReset)
                {
                    RemoveSummon();
                }
            }
            mTimeoutInfo = -1;
            mSummon = null;
            mSummonID = -1;
            mFinished = false;
        }

        /// <summary>
        /// Cancels the pending timeout by the handle stored in Start; it needs that handle before
        /// Reset overwrites it with -1.
        /// </summary>
        protected override void OnBeforeReset()
        {
            RemoveTimeout(mTimeoutInfo);
        }
        protected override KActionResult UpdateSelf()
        {
            // mFinished is tested first because OnSummonDead and RemoveSummon set mSummon to null,
            // which the ID test below would dereference.
            if (mFinished)
            {
                return KActionResult.FINISHED;
            }
            if (mSummonID != mSummon.Model.ID)
            {
                return KActionResult.FINISHED;
            }
            return KActionResult.CONTINUE;
        }
    }

}
