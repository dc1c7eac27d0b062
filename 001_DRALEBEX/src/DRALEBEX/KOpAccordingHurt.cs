/*
 * Sums the buff value changes that one attacker deals to one defender, as reported through the
 * battle-wide notifier. Start resolves both entities, arms a finish timer and raises event 1. On
 * each update, UpdateSelf checks the required buffs first and then the timer flag, and finishes
 * with event 3, 4 or 2. Parameters 1, 2 and 3 give later actions the attacker, the defender and
 * the total. Reset unsubscribes and clears all of this state.
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 记录伤害阶段
    /// </summary>
    public class KOpAccordingHurt : KBaseAction
    {
        public AccordingHurtActionInfo Model;

        private KernalEntity mAttacker;
        private KernalEntityModel mAttackerModel;
        private KernalEntity mDefender;
        private KernalEntityModel mDefenderModel;
        /// <summary>
        /// Sum of the changed values from matching Buff_ChangeValue messages since Start.
        /// </summary>
        private int mHurtTotal;

        private bool mIsFinished;
        /// <summary>
        /// Timer handle, kept so OnBeforeReset can cancel the timer.
        /// </summary>
        private int mFinishedTi;
        /// <summary>
        /// Stored once, so SetTimeout receives the same delegate on every run.
        /// </summary>
        private Action<ITimerContext> mOnFinished;

        public KOpAccordingHurt()
        {
            Model = new AccordingHurtActionInfo(); SetEditorInfo(Model);
            mOnFinished = OnFinished;
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpAccordingHurt>(E_KActionType.KOpAccordingHurt, "记录伤害阶段");
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            if (Model.AttackerDesc.Filled())
            {
                this.SetParamValue<KernalEntity>(parent, Model.AttackerDesc, out mAttacker);
            }
            if (Model.DefenderDesc.Filled())
            {
                this.SetParamValue<KernalEntity>(parent, Model.DefenderDesc, out mDefender);
            }
            // Without both entities no timer is set, and the action finishes on its first update
            // with event 2. It still subscribes below.
            if ((mAttacker != null) && (mDefender != null))
            {
                mAttackerModel = mAttacker.Model;
                mDefenderModel = mDefender.Model;
                mFinishedTi = SetTimeout(mOnFinished, Model.FinishTime);
                EventTiming(1);
            }
            else
            {
                mIsFinished = true;
            }
            // Subscribed even when finishing early; Reset removes the subscription.
            KernalCache.Instance.BattleNotifier.Regist("Buff_ChangeValue", this);
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam result = new CommonActionParam();
            switch (id)
            {
                case 1:
                    result.O = this.mAttacker;
                    break;
                case 2:
                    result.O = this.mDefender;
                    break;
                case 3:
                    result = this.mHurtTotal;
                    break;
                default:
                    break;
            }
            return result;
        }

        protected override void OnBeforeReset()
        {
            // Cancels the finish timer so it cannot fire after this run ends.
            RemoveTimeout(mFinishedTi);
        }

        protected override void Reset()
        {
            base.Reset();
            KernalCache.Instance.BattleNotifier.Remove("Buff_ChangeValue", this);
            mAttackerModel = null;
            mDefenderModel = null;
            mAttacker = null;
            mDefender = null;
            mIsFinished = false;
            mHurtTotal = 0;
        }

        protected override KActionResult UpdateSelf()
        {
            // The buff checks come before the timer flag, so a lost attacker buff reports event 3
            // even if the timer has already fired.
            if (mAttackerModel != null && Model.NeedCheckAttackerBuff && Model.AttackerBuffID != 0)
            {
                if (!mAttackerModel.AllBuffs.HasBuff(Model.AttackerBuffID))
                {
                    EventTiming(3);
                    return KActionResult.FINISHED;
                }
            }
            if (mDefenderModel != null && Model.NeedCheckDenfenderBuff && Model.DefenderBuffID != 0)
            {
                if (!mDefenderModel.AllBuffs.HasBuff(Model.DefenderBuffID))
                {
                    EventTiming(4);
                    return KActionResult.FINISHED;
                }
            }

            if (mIsFinished)
            {
                EventTiming(2);
                return KActionResult.FINISHED;
            }
            return KActionResult.CONTINUE;
        }

        private void OnFinished(ITimerContext ti)
        {
            mIsFinished = true;
        }

        public override void OnMessage(ref EventArgumentsF e)
        {
            switch (e.type)
            {
                case "Buff_ChangeValue":
                    OnValueChange(ref e);
                    break;
            }
        }

        private void OnValueChange(ref EventArgumentsF e)
        {
            if (mAttackerModel != null && mDefenderModel != null)
            {
                // The message carries the attacker id, defender id and changed value in a, b and
                // c. Only changes for this exact pair are added.
                var og = e.param as ThreeValue;
                int attacker = (int)og.a.L;
                int defender = (int)og.b.L;
                int changedValue = (int)og.c.L;
                if (attacker == mAttackerModel.ID && defender == mDefenderModel.ID)
                {
                    mHurtTotal += changedValue;
                }
            }
        }

        public override KBaseAction CalculateParentAction(KBaseAction parentAction, KBaseAction fowardAction)
        {
            // Always returns the current root and ignores both arguments.
            return KActionRoot.Current;
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as AccordingHurtActionInfo;
        }
    }
}
