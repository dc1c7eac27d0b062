/*
 * Runs a multi-press skill window. Each start either opens a new window, continues it for another
 * press, or closes it, depending on whether the sign buff is on the entity and how many presses
 * remain. PhaseStart sets up the countdown, the border display and the sign buff id in the
 * parent's first item slot. PhaseEnd flags the phase finished and raises ON_SIGN_BUFF_REMOVE.
 * UpdateSelf counts the interval down, publishes the remaining time, and ends the phase when time
 * runs out or the phase is flagged finished. Reset can force the same cleanup and also remove the
 * sign buff.
 */
using UnityEngine;

namespace DRALEBEX {
    //多个阶段
    public class KOpMultyPhase : KBaseAction {
        public MultyPhaseActionInfo Model;
        private LFixed mIntervalTime;
        private IntValue mTmpValue = new IntValue();

        //Model初始化
        public KOpMultyPhase() {
            Model = new MultyPhaseActionInfo();
            SetEditorInfo(Model);
        }

        //行动名创建注册
        public static void SetUp(KActionReflector R) {
            R.Regist<KOpMultyPhase>(E_KActionType.KOpMultyPhase, "多个阶段计算");
        }

        protected override void OnEditorInfoChange() {
            Model = EditorInfo as MultyPhaseActionInfo;
        }

        //初始化
        protected override void Start(KBaseAction prevNode) {
            base.Start(prevNode);
            // With EndCount 3, the first start sets RemainCount to 3 and decrements it to 2. A
            // second press with the buff present leaves 1. A third press sees 1 and ends the
            // phase.
            if (HasSignBuff()) {
                if (SkillInfo.PhaseInfo.RemainCount == 1) {
                    // PhaseEnd sets PhaseFinished, so the first UpdateSelf after this start
                    // finishes the action.
                    PhaseEnd();
                } else {
                    PhaseStart(false);
                }
            } else {
                PhaseStart(true);
            }
            // TIMING_0 is raised after any of the three branches.
            EventTiming((int)EventWhen.TIMING_0);
        }

        private void PhaseStart(bool isFirstStart) {
            SkillInfo.PhaseFinished = false;
            // Later presses reuse the previous interval unless IsResetSignBuff recomputes it, or
            // none is left because the previous window finished.
            if (isFirstStart || Model.IsResetSignBuff || mIntervalTime <= LFixed.kEpsilon) {
                mIntervalTime = GetIntervalTime();
                // Press count and total time are set only when a window opens; later presses keep
                // them and only change MaxTime and RemainCount.
                if (isFirstStart) {
                    SkillInfo.PhaseInfo.RemainCount = GetEndCount();
                    SkillInfo.PhaseInfo.TotalTime = mIntervalTime;
                    SkillInfo.PhaseInfo.TotalSurplusTime = SkillInfo.PhaseInfo.TotalTime;
                }
                EventTiming((int)EventWhen.ON_SIGN_BUFF_ADD);
            }
            SkillInfo.UserInfo.ShowBorder = true;
            SkillInfo.PhaseInfo.MaxTime = mIntervalTime;
            SkillInfo.PhaseInfo.RemainCount--;
            KSkillStatusInfo.AbstractValue signSlot;
            // Slot 0 is created when the parent's item list is empty, so the sign buff id always
            // goes in the first slot.
            if (SkillInfo.mParent.mItems.Count == 0) {
                signSlot = new KSkillStatusInfo.AbstractValue();
                SkillInfo.mParent.mItems.Add(signSlot);
            } else {
                signSlot = SkillInfo.mParent.mItems[0];
            }
            signSlot.i = Model.SignBuffId;
            SkillInfo.mParent.mItems[0] = signSlot;
        }

        private int GetEndCount() {
            // When a card effect is configured, the first entry in its list adjusts EndCount, and
            // the result is truncated to an int.
            if (StringExt.Filled(Model.EndCountCardEffect) && Model.ECCardEffectList != null && Model.ECCardEffectList.Count > 0) {
                return (int)KBaseAction.KCache.CardUtil.GetCardValue(Model.ECCardEffectList[0], SkillInfo.Entity, Fix.ToFix(Model.EndCount));
            } else return Model.EndCount;
        }

        private LFixed GetIntervalTime() {
            if (StringExt.Filled(Model.ITCardEffect) && Model.ITCardEffectList != null && Model.ITCardEffectList.Count > 0) {
                return KBaseAction.KCache.CardUtil.GetCardValue(Model.ITCardEffectList[0], SkillInfo.Entity, Model.IntervalTime);
            } else return Model.IntervalTime;
        }

        private void PhaseEnd() {
            SkillInfo.PhaseFinished = true;
            if (StringExt.Filled2(Model.TriggerEventType)) {
                var fsn = SkillInfo.Parent.SkillStatusInfo.GetVO();
                var eventValue = mTmpValue;
                eventValue.value = 10;
                // The event value is set only around the ON_SIGN_BUFF_REMOVE timing and cleared
                // right after, so only listeners of that timing see it.
                fsn[Model.TriggerEventType] = eventValue;
                EventTiming((int)EventWhen.ON_SIGN_BUFF_REMOVE);
                fsn[Model.TriggerEventType] = null;
            } else {
                EventTiming((int)EventWhen.ON_SIGN_BUFF_REMOVE);
            }
        }

        //行动执行
        protected override KActionResult UpdateSelf() {
            mIntervalTime -= GameConfig.FTime;
            SkillInfo.PhaseInfo.RemainTime = mIntervalTime;
            // kEpsilon is used instead of zero, so a tiny remainder left by fixed-point steps
            // still ends the window.
            if (SkillInfo.PhaseFinished || mIntervalTime <= LFixed.kEpsilon) {
                ExecutePhaseFinished();
                EventTimingByFinished();
                return KActionResult.FINISHED;
            } else {
                return KActionResult.CONTINUE;
            }
        }

        private void ExecutePhaseFinished() {
            // Clears the skill's firing and phase state and zeroes the interval, so the next start
            // finds no time left.
            SkillInfo.ResetSkillState();
            SkillInfo.mFiring = false;
            mIntervalTime = LFixed.zero;
            SkillInfo.UserInfo.ShowBorder = false;
            SkillInfo.PhaseFinished = false;
            SkillInfo.PhaseInfo.Reset();
        }

        private bool HasSignBuff() {
            KOpBuff mBuff = GetBuffById(SkillInfo.Entity, Model.SignBuffId);
            return mBuff != null;
        }

        private void EventTimingByFinished() {
            // ON_SIGN_BUFF_COMPLETE is raised only if the sign buff is still on the entity when
            // the window ends.
            if (HasSignBuff()) {
                EventTiming((int)EventWhen.ON_SIGN_BUFF_COMPLETE);
            }
        }

        //重置
        protected override void Reset() {
            base.Reset();
            if (Model.IsForceResetPhaseInfo) {
                ForceResetPhaseInfo();
            }
        }

        protected override void OnBeforeReset() {
            // UPDATE_MP is raised before every reset, whether the window ended normally or was cut
            // short.
            EventTiming((int)EventWhen.UPDATE_MP);
        }

        /// <summary>
        /// This repeats the phase cleanup from ExecutePhaseFinished except ResetSkillState, and
        /// also removes the sign buff, so the next start opens a new window.
        /// </summary>
        private void ForceResetPhaseInfo() {
            SkillInfo.mFiring = false;
            mIntervalTime = LFixed.zero;
            SkillInfo.UserInfo.ShowBorder = false;
            SkillInfo.PhaseFinished = false;
            SkillInfo.PhaseInfo.Reset();
            RemoveBuff(SkillInfo.Entity, Model.SignBuffId);
        }
    }
}
