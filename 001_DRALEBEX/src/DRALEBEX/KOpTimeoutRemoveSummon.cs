/*
 * Keeps a summon alive for a set time and then removes it, or removes it early when a watched
 * event arrives. Start resolves the summon, caches its position, and subscribes to "1", "3" and
 * "13" on the summon and "1" and "3" on its owner. It also reads the summon's SummonState.
 * UpdateSelf adds GameConfig.FTime each frame while that state equals Model.ActiveState. When
 * During is reached, it dispatches a real-death command and "13" to the summon. A watched event
 * runs OnEntityDead, which fires ID_2 and then strips the summon from its owner's lists.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KOpTimeoutRemoveSummon : KBaseAction, IObserver
    {
        public TimeoutRemoveSummonActionInfo Model;
        /// <summary>
        /// Shared status of the summon, read for SummonState in Start.
        /// </summary>
        private KSharedStatus mUserInfo;
        private LFixed tElapsed;
        private LFixed tTotal;
        /// <summary>
        /// Copy of the target made by CachingData. It survives RemoveSummon nulling mTarget, so
        /// ID_1 listeners still receive the summon.
        /// </summary>
        private KernalEntity mTargetDesc;
        private KernalEntity mTarget;
        private IntValue mSummonStatus;
        /// <summary>
        /// Tracks the current subscription state so SetEvents acts only on a change.
        /// </summary>
        private bool mAddedEvents;
        private Notifier.Eventhandler mOnEntityDead;
        /// <summary>
        /// 是否结束
        /// </summary>
        private bool mFinished = false;

        /// <summary>
        /// 因为召唤物数据被移除引起的奇怪歪曲
        /// 所以约定在此Action执行removesummon前 需要缓存最后的位置
        /// </summary>
        private Vec3 mCachePos;

        public KOpTimeoutRemoveSummon()
        {

            Model = new TimeoutRemoveSummonActionInfo();
            this.SetEditorInfo(Model);

        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpTimeoutRemoveSummon>(ActionIndex.TIMEOUT_REMOVE_SUMMON, "在一定时间以后移除召唤物数据");
        }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as TimeoutRemoveSummonActionInfo;

        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            if (Model.ParamSummonDesc.Filled())
            {
                KernalEntity summon = null;

                this.SetParamValue(parent, Model.ParamSummonDesc, out summon);

                this.mTarget = summon;

                // The position is cached immediately, so ID_2 has a value even if the summon is
                // removed before the first update.
                mCachePos = this.mTarget.Transform.position;

                SetEvents(true);
            }

            // CachingData runs whether or not a summon was resolved, so mTargetDesc always mirrors
            // mTarget at start.
            CachingData();

            if (this.mTarget != null)
            {
                this.mUserInfo = mTarget.Model.SkillStatusInfo.GetVO();

                var key = E_YingDynamicProperty.SummonState;
                this.mSummonStatus = this.mUserInfo[key] as IntValue;
                // Without a SummonState value the action is marked finished. UpdateSelf then
                // returns on its first call, before it would read mSummonStatus.
                if (this.mSummonStatus == null)
                {
                    this.mFinished = true;
                }
                else
                {
                    this.mFinished = false;
                }
            }

            this.tElapsed = new LFixed(0);
            this.tTotal = Model.During;
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam param = new CommonActionParam();

            switch (id)
            {
                case ActionEvent.EVENT_OP_TIMEOUT_REMOVE_SUMMON_ID_1:
                    param.O = mTargetDesc;
                    break;
                case ActionEvent.EVENT_OP_TIMEOUT_REMOVE_SUMMON_ID_2:
                    // For ID_2, the last cached position is assigned as the param itself rather
                    // than stored in O.
                    param = mCachePos;
                    break;
            }

            return param;
        }

        protected override void Reset()
        {
            base.Reset();

            // Unsubscribing must come before mTarget is cleared, because SetEvents needs mTarget
            // to find the notifiers it registered with.
            SetEvents(false);
            this.tElapsed = new LFixed(0);
            this.mTarget = null;
        }

        private void OnEntityDead()
        {
            this.mFinished = true;
            // ID_2 fires before the removal, while mCachePos still holds the summon's last
            // position.
            EventTiming(ActionEvent.EVENT_OP_TIMEOUT_REMOVE_SUMMON_ID_2);
            mTarget.KNotifier.DispatchCmdInt(LocalEventType.local_stop_action, 0);

            SetEvents(false);
            // RemoveSummon calls SetEvents(false) again, which does nothing because the flag is
            // already false.
            RemoveSummon();
        }
        private void SetEvents(bool add)
        {
            // Asking for the state already in effect returns at once, so the repeated unsubscribes
            // from OnEntityDead, RemoveSummon and Reset change nothing. The flag is updated before
            // the null check on mTarget.
            if (this.mAddedEvents == add)
            {
                return;
            }
            this.mAddedEvents = add;
            if (this.mTarget == null)
            {
                return;
            }

            KernalEntity summon = this.mTarget;
            // Owner subscriptions are skipped when the parent handle yields null; the summon's own
            // subscriptions still apply.
            KernalEntity owner = summon.ParentEntity.Lock();

			if (mAddedEvents) {
				summon.KNotifier.Regist ("1", this);
				summon.KNotifier.Regist ("3", this);
				summon.KNotifier.Regist ("13", this);

				if (owner != null) {
					owner.KNotifier.Regist ("1", this);
					owner.KNotifier.Regist ("3", this);
				}
			} else {
				summon.KNotifier.Remove ("1", this);
				summon.KNotifier.Remove ("3", this);
				summon.KNotifier.Remove ("13", this);

				if (owner != null) {
					owner.KNotifier.Remove ("1", this);
					owner.KNotifier.Remove ("3", this);
				}
			}
		}

		public override void OnMessage(ref EventArgumentsF e)
		{
            switch (e.type)
            {
                case "1":
				case "3":
				case "13":
                    {
                        // Once RemoveSummon has cleared mTarget, later deliveries of these keys do
                        // nothing.
                        if (this.mTarget != null)
                        {
                            OnEntityDead();
                        }
                    }
                    break;
            }
        }

        protected override KActionResult UpdateSelf()
        {
            if (this.mFinished)
            {
                return KActionResult.FINISHED;
            }
            if (this.mTarget != null)
                this.mCachePos = this.mTarget.Transform.position;
            // Leaving ActiveState ends the action at once without removing the summon.
            if (this.mSummonStatus.value == Model.ActiveState)
            {
                this.tElapsed += GameConfig.FTime;
            }
            else
            {
                return KActionResult.FINISHED;
            }

            // For example, with a step of 0.1 and During 0.5, the fifth update brings tElapsed to
            // 0.5 and ends the timer.
            if (this.tElapsed >= this.tTotal)
            {
                this.mFinished = true;

                //销毁召唤物
                if (mTarget != null)
				{
					mTarget.KNotifier.DispatchCmd(LocalEventType.local_real_dead);
					// "13" is one of the keys this action subscribed to on the summon in
					// SetEvents.
					mTarget.KNotifier.DispatchCmd("13");
                }
               

                return KActionResult.FINISHED;
            }
            if (this.mFinished)
            {
                return KActionResult.FINISHED;
            }

            return KActionResult.CONTINUE;
        }

        private void RemoveSummon()
        {
            if (this.mTarget != null)
            {
                this.mCachePos = this.mTarget.Transform.position;
                // The summon's UltState, when present, is reset to 0 before removal.
                string key = E_YingDynamicProperty.UltState;
                IntValue ultState = this.mTarget.Model.SkillStatusInfo.GetVO()[key] as IntValue;
                if (ultState != null)
                    ultState.value = 0;

                KernalEntity holder = SkillInfo.Entity;
                // When the holder is itself a summon, the removal goes through the holder's owner.
                // Otherwise it goes through SkillInfo.Parent. Either way, the summon leaves both
                // SummonInfo and the shared SummonList.
                if (holder.EntityType == SummonType.SUMMON)
                {
                    KernalEntity owner = holder.ParentEntity.Lock();
                    if (owner != null)
                    {
                        owner.Model.SummonInfo.RemoveSummon(this.mTarget, true, false);
                        RemoveFromQueue(owner.Model);
                    }

                }
                else
                {
                    SkillInfo.Parent.SummonInfo.RemoveSummon(this.mTarget, true, false);
                    RemoveFromQueue(SkillInfo.Parent);
                }
                SetEvents(false);
                this.mTarget = null;
            }
        }

        private void CachingData()
        {
            this.mTargetDesc = this.mTarget;
        }

        private void RemoveFromQueue(KernalEntityModel model)
        {
            // The summon is dropped from the shared "SummonList" that other actions read, such as
            // the shadow swap.
            SummonList summons = model.SkillStatusInfo.GetVO()["SummonList"] as SummonList;
            if (summons != null)
                summons.Remove(mTarget);
        }
    }
}
