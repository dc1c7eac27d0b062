/*
 * Applies a death-blow buff to a target handed over by the parent action. If any of the configured
 * buff types is already on the target, Model.DeadBuffSpecially is added with a callback that sets
 * its target value to the target's HP plus total shield. Otherwise Model.DeadBuffNormaly is added
 * with a callback that only passes the skill info. Event 1 fires after the buff is added. All the
 * work happens in Start, and UpdateSelf finishes on the first tick.
 */
using System.Collections.Generic;
using DRALEBEX;
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 我的临死冲击效果
    /// </summary>
    public class KOpLastHitAction : KBaseAction
    {
        public LastHitActionActionInfo Model;
        KernalEntity mTargetEntity;
        Action<KOpBuff> mAddBuff_BeforeStart;
        Action<KOpBuff> mAddBuff_BeforeStart2;

        public KOpLastHitAction()
            : base()
        {
            Model = new LastHitActionActionInfo();
            this.SetEditorInfo(Model);
            // Both buff setup callbacks are bound once here and chosen per target in
            // AddBuffToTarget.
            mAddBuff_BeforeStart = AddBuff_BeforeStart;
            mAddBuff_BeforeStart2 = AddBuff_BeforeStart_Special;
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpLastHitAction>(E_KActionType.KOpLastHitAction, "技能原子");
        }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as LastHitActionActionInfo;
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam result = new CommonActionParam();
            switch (id)
            {
                case 1:
                    result.O = mTargetEntity;
                    break;
            }
            return result;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            // When no target parameter is filled in, mTargetEntity stays null from Reset and Start
            // adds no buff and raises no event.
            if (Model.TargetEntity.Filled())
            {
                this.SetParamValue<KernalEntity>(parent, Model.TargetEntity, out mTargetEntity);
            }

            if (mTargetEntity != null)
            {
                List<int> mBuffTypeEnable = null;
                if (Model.BuffType.Filled())
                {
                    mBuffTypeEnable = Model.BuffTypes;
                }
                bool hasSpecialBuff = false;
                // A missing or empty type list counts as no special buff.
                if(mBuffTypeEnable != null && mBuffTypeEnable.Count > 0)
                {
                    hasSpecialBuff = mTargetEntity.Model.AllBuffs.ContainsAtLeastOne(mBuffTypeEnable);
                }
                AddBuffToTarget(hasSpecialBuff);
                EventTiming(1);
            }
        }

        private void AddBuffToTarget(bool hasSpecialBuff)
        {
            // The special case pairs DeadBuffSpecially with the value-setting callback; the normal
            // case pairs DeadBuffNormaly with the callback that only sets the skill info.
            Action<KOpBuff> buffCall = hasSpecialBuff ? mAddBuff_BeforeStart : mAddBuff_BeforeStart2;
            int buffID = hasSpecialBuff ? Model.DeadBuffSpecially : Model.DeadBuffNormaly;
            KActionRoot.Current.AddBuff(buffID, mTargetEntity, buffCall);
        }

        /// <summary>
        /// The buff gets a fixed target value instead of its own; for example, 120 HP with shields
        /// of 30 and 50 gives 200.
        /// </summary>
        private void AddBuff_BeforeStart(KOpBuff buff)
        {
            buff.SetSkillInfo(SkillInfo);
            buff.IsUseTargetValue = true;
            int hp = mTargetEntity.Model.HP.Current.round;//当前血量
            int armor = CalculateArmorValOfTarget();//总护盾数
            int totalValue = hp + armor;
            buff.TargetValue = totalValue;
        }

        private void AddBuff_BeforeStart_Special(KOpBuff buff)
        {
            buff.SetSkillInfo(SkillInfo);
        }

        /// <summary>
        /// Sums mBuffValue over type 36 buffs and truncates the running total at each step; for
        /// example, 10.5 + 10.5 gives 10, then 20.
        /// </summary>
        private int CalculateArmorValOfTarget()
        {
            int armorVal = 0;
            KBuffData buffDataOfTarget = mTargetEntity.Model.AllBuffs;
            XFragmentList<KOpBuff> mList = buffDataOfTarget.GetBuffByType(36);//护盾类型Buff
            if (mList != null)
            {
                for (int i = 0; i < mList.Count; i++)
                {
                    KOpBuff tempBuff = mList[i];
                    if (tempBuff == null)
                    {
                        continue;
                    }
                    //统计护盾值总和
                    armorVal = (int)(armorVal + tempBuff.mBuffValue);
                }
            }
            return armorVal;
        }

        protected override void Reset()
        {
            base.Reset();
            if (mTargetEntity != null)
            {
                mTargetEntity = null;
            }
        }

        protected override void OnBeforeReset()
        {

        }

        protected override KActionResult UpdateSelf()
        {
            // Finishes on the first update.
            return KActionResult.FINISHED;
        }
    }
}
