/*
 * Defines the per-slot power logics that KSkillPowerInfo holds and ticks. The event logics turn a
 * hurt, cure, hit or kill into power for their slot. When the owner is a car entity, the power
 * goes to slot 0 of the parent entity instead. Nothing is added while that entity feigns death.
 * The time logic regenerates power each frame at a rate built from table, talent, rune and buff
 * percentages. The reload logic counts toward a full refill and then hands control back through
 * SwitchAutoResumeMode.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KPowerLogic
    {
        /// <summary>
        /// Table row set by Init. The time and reload logics do nothing while it is null.
        /// </summary>
        protected TBL.X_Power.Data.Values mRecord;
        public KSkillPowerInfo mParent { get; set; }
        /// <summary>
        /// Percentage bonus added to the time logic's regeneration rate. Init and ResetB reset it
        /// to zero.
        /// </summary>
        public int CardValue = 0;

        /// <summary>
        /// 是否需要每帧刷新
        /// </summary>
        public bool mNeedUpdate = false;

        public KPowerLogic() { }

        /// <summary>
        /// Returns this so that creation and setup can be chained.
        /// </summary>
        public KPowerLogic Init(TBL.X_Power.Data.Values record)
        {
            mRecord = record;
            CardValue = 0;
            return this;
        }

        public virtual bool OnUpdate() { return false; }
        public virtual void OnValue(IntXY xy, int val) { }
    }


    public class KPowerLogicHurt : KPowerLogic
    {
        public KPowerLogicHurt() : base() { }

        public override void OnValue(IntXY xy, int val)
        {
            // When xy reports Invalued, nothing is added.
            if (xy.Invalued)
                return;
            // Power moves in proportion to the amount: every x points give y power. So 300 damage
            // with x 100 and y 5 adds 15.
            LFixed movePow = Fix.ToFix(val) / xy.x * xy.y;
            KernalEntity evtowner = mParent.mParent.Parent.Entity;
            //机甲特殊处理
            if (evtowner.EntityType == (int)E_KernalEntityType.CAR)
            {
                // For a car entity, the power goes to slot 0 of its parent entity instead of this
                // slot.
                evtowner = evtowner.GetParentEntity();
                if (!evtowner.Model.HP.FeignDead)
                {
                    evtowner.Model.SkillStatusInfo.mPowerList[0].AddCurrent(movePow);
                }
            }
            else
            {
                if (!evtowner.Model.HP.FeignDead)
                {
                    mParent.AddCurrent(movePow);
                }
            }
        }
    }

    public class KPowerLogicCure : KPowerLogic
    {
        public KPowerLogicCure() : base() { }

        public override void OnValue(IntXY xy, int val)
        {
            if (xy.Invalued)
                return;
            // Same proportion as for hurt, applied to the amount healed.
            LFixed movePow = Fix.ToFix(val) / xy.x * xy.y;
            KernalEntity evtowner = mParent.mParent.Parent.Entity;
            //机甲特殊处理
            if (evtowner.EntityType == (int)E_KernalEntityType.CAR)
            {
                evtowner = evtowner.GetParentEntity();
                if (!evtowner.Model.HP.FeignDead)
                {
                    evtowner.Model.SkillStatusInfo.mPowerList[0].AddCurrent(movePow);
                }
            }
            else
            {
                if (!evtowner.Model.HP.FeignDead)
                {
                    mParent.AddCurrent(movePow);
                }
            }
        }
    }

    public class KPowerLogicHit : KPowerLogic
    {
        public KPowerLogicHit() : base() { }

        public override void OnValue(IntXY xy, int val)
        {
            if (xy.Invalued)
                return;
            // Same proportion, applied to the hit amount.
            LFixed movePow = Fix.ToFix(val) / xy.x * xy.y;
            KernalEntity evtowner = mParent.mParent.Parent.Entity;
            //机甲特殊处理
            if (evtowner.EntityType == (int)E_KernalEntityType.CAR)
            {
                evtowner = evtowner.GetParentEntity();
                if (!evtowner.Model.HP.FeignDead)
                {
                    evtowner.Model.SkillStatusInfo.mPowerList[0].AddCurrent(movePow);
                }
            }
            else
            {
                if (!evtowner.Model.HP.FeignDead)
                {
                    mParent.AddCurrent(movePow);
                }
            }
        }
    }

    public class KPowerLogicKill : KPowerLogic
    {
        public KPowerLogicKill() : base() { }

        public override void OnValue(IntXY xy, int val)
        {
            // Adds a flat y per kill; the amount passed in is not used.
            LFixed movePow = Fix.ToFix(xy.y);
            KernalEntity evtowner = mParent.mParent.Parent.Entity;

            //机甲特殊处理
            if (evtowner.EntityType == (int)E_KernalEntityType.CAR)
            {
                evtowner = evtowner.GetParentEntity();
                if (!evtowner.Model.HP.FeignDead)
                {
                    evtowner.Model.SkillStatusInfo.mPowerList[0].AddCurrent(movePow);
                }
            }
            else
            {
                if (!evtowner.Model.HP.FeignDead)
                {
                    mParent.AddCurrent(movePow);
                }
            }
        }
    }

    public class KPowerLogicTime : KPowerLogic
    {
        /// <summary>
        /// Frames counted since the last firing. Slot 2 uses it only when mTotalFrames is nonzero.
        /// </summary>
        private int mElapsedFrame = 0;
        /// <summary>
        /// 使用不自动重装填技能后，等待5秒回弹药
        /// </summary>
        private int mTotalFrames = 0;
        //时间逻辑不可能会有buff类型之外的东西
        private XFragmentList<KOpBuff> mTempCalList = new XFragmentList<KOpBuff>();
        public KPowerLogicTime() : base()
        {
            // Ticks every frame from construction, unlike the reload logic.
            mNeedUpdate = true;
            mElapsedFrame = 0;
        }

        public override bool OnUpdate()
        {
            if (mParent.mParent.Parent.HP.FeignDead)
            {
                return false;
            }
            List<KSkillInfo> skills = mParent.mOwner;
            for (int i = 0, imax = skills.Count; i < imax; i++)
            {
                var skill = skills[i];
                //使用不自动重装填技能后，等待5秒回弹药
                if (skill.mFiring && mParent.PowerID == 2)
                {
                    mElapsedFrame = 0;
                }
                // A firing skill that does not use reload stops regeneration for this frame.
                if (skill.mFiring && skill.mRecord.using_reload == 0)
                {
                    return false;
                }
            }
            if (mRecord != null)
            {
                // The talent-adjusted B value is the base rate. Every bonus below is added as a
                // percentage of it.
                LFixed basicPow = Fix.ToFix(mParent.GetBValue(mRecord));
                KPropertyValue pv = KPropertyValue.Get();
                pv.SetBaseValue(basicPow);
                KernalEntityModel model = mParent.mParent.Parent;
                if (CardValue > 0)
                {
                    pv.AddAdditiveValue(CardValue, (int)KOpMode.Percent);
                }
                int powerID = mParent.PowerID;
                KRuneInfo rune = model.RuneInfo;
                if (powerID == 1) //除林克穿萍监外的技能恢复速度增加
                {
                    KTalentList talents = model.AllTalents;
                    if (talents != null)
                    {
                        // The talent lookup returns the property value that the later steps keep
                        // using.
                        pv = talents.GetPropertyValueByType((int)KOpType.RecoveryspeedMore, 0, pv);
                    }
                    if (rune != null)
                    {
                        // Rune ratios are fractions, so they are scaled by 100 to fit the percent
                        // mode.
                        pv.AddAdditiveValue(rune.RunePowerReloadSpeedR * LFixed._100, (int)KOpMode.Percent);
                    }
                }
                if (powerID == 2) //林克穿萍监的主动技能恢复效率增加
                {
                    if (rune != null)
                    {
                        if (rune.RuneAddNmlPowerInRatio.L > 0)
                        {
                            pv.AddAdditiveValue(rune.RuneAddNmlPowerInRatio * LFixed._100, (int)KOpMode.Percent);
                        }
                    }
                    
                }
                mTempCalList.Clear();
                //buff变更恢复速度
                KBuffData buffmap = model.AllBuffs;
                var buffListType = buffmap.GetBuffByType((int)KOpType.UpEnerySpeed);
                //查找配置
                KStringSplitManager sp = KernalCache.Instance.SplitManager;
                if (buffListType != null && buffListType.Count > 0)
                {
                    for (int i = 0, imax = buffListType.Count; i < imax; i++)
                    {
                        KOpBuff buff = buffListType[i];
                        if (buff != null && buff.mBuffInfo != null)
                        {
                            //buff中配置的栏位恢复速度改变情况
                            List<int> cfg = sp.GetListInt(buff.mBuffInfo.buff_param, ',');
                            //第2位表示的是哪个栏位命中   如果包含当前栏位
                            if (cfg.Contains(powerID))
                            {
                                mTempCalList.Add(buff);
                            }
                        }
                    }
                    // The matched buffs add one combined percentage.
                    LFixed buffValue = buffmap.GetValueByList(mTempCalList);
                    pv.AddAdditiveValue(buffValue, (int)KOpMode.Percent);
                }
                mTempCalList.Clear();
                //使用不自动重装填技能后，等待5秒回弹药
                if (mParent.PowerID == 2 && mTotalFrames != 0)
                {
                    // Counts waiting frames. Regeneration is held back until the count reaches
                    // mTotalFrames.
                    mElapsedFrame++;
                    if (mElapsedFrame < mTotalFrames)
                    {
                        return false;
                    }
                }

                basicPow = pv.Result;
                KPropertyValue.Release(ref pv);
                if (mParent.PowerID == 2)
                {
                    // Slot 2 also regenerates only when VMConfig.RegenerateBullet is set.
                    if (!VMConfig.RegenerateBullet)
                    {
                        return false;
                    }
                }

                // Each frame adds the rate times GameConfig.FTime. A rate of 10 with an FTime of
                // 0.05 adds 0.5.
                mParent.AddCurrent(basicPow * GameConfig.FTime);
            }
            return false;
        }

        public void ResetB()
        {
            CardValue = 0;
        }
    }

    public class KPowerLogicReload : KPowerLogic
    {
        public LFixed mElapsedTime = LFixed.zero;
        public int mElapsedFrame = 0;
        public bool mFinished = false;

        public KPowerLogicReload() : base()
        {
            // Does not tick until DoReload sets mNeedUpdate. KSkillReloadLogic clears Enabled
            // while it runs the reload itself.
            mNeedUpdate = false;
            Enabled = true;
        }

        /// <summary>
        /// 开始重装填
        /// </summary>
        public void StartReload(KernalEntity entity)
        {
            // The animation plays only when the slot is already marked as reloading.
            if (mParent.Reloading)
            {
                KAnimComponent anim = entity.KAnim;
                if (anim != null)
                {
                    anim.Decision.PlayReloadUp();
                }
            }
        }

        public bool Paused { get; set; }
        public bool Enabled { get; set; } = true;
        public override bool OnUpdate()
        {
            if (Paused)
                return false;

            if (!Enabled)
                return false;

            if (mRecord != null)
            {
                // Keeps the slot marked as reloading for as long as this logic ticks.
                mParent.Reloading = true;
                mElapsedFrame++;
                // Elapsed time is recomputed from the frame count rather than summed frame by
                // frame.
                mElapsedTime = mElapsedFrame * GameConfig.FTime;
                LFixed s = mParent.mReloadTime;
                KTalentList talents = mParent.mParent.Parent.AllTalents;
                LFixed talent = talents != null ? talents.GetReloadMoreQuicklyRatio() : LFixed.zero;
                if (talent > 0)
                {
                    // A reload talent ratio shortens the duration: 2 seconds with a ratio of 0.25
                    // becomes 1.5.
                    LFixed d = 1 - talent;
                    s *= d;
                }
                LFixed percents = mElapsedTime / s;

                // Clamped to 0..1 before it is stored in ReloadPercents.
                percents = LFixed.Clamp(percents, LFixed.zero, LFixed.one);

                mParent.ReloadPercents = percents;

                if (mElapsedTime >= s)
                {
                    // Completion fills the slot. SwitchAutoResumeMode then stops this logic's
                    // updates and restarts time-based regeneration.
                    mFinished = true;
                    mParent.SetCurrent(mParent.Max);
                    mParent.SwitchAutoResumeMode();
                }
            }
            return false;
        }
    }
}
