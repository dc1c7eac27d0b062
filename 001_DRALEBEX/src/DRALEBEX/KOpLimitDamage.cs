/*
 * Caps the damage one skill activation can deal to a target. The running total for that activation
 * is kept as the value of a MaxDamageBuffId buff on the target, matched by SkillOrder. Each call
 * grants at most the remaining allowance: a limit of 100, a stored 70 and a computed 50 give 30,
 * store 100 and raise event 1. The next call finds nothing left and raises event 2. The params
 * return the granted value and the target.
 */
using TBL;
using UnityEngine;
using X_Buff = TBL.X_Buff;
namespace DRALEBEX
{
public class KOpLimitDamage : KInstantAction
{
    public LimitDamageInfo Model;
    LFixed mDamageValue;
    KernalEntity mTargetEntity;

    public KOpLimitDamage()
    {
        this.Model = new LimitDamageInfo();
        this.SetEditorInfo(this.Model);
    }
    public static void SetUp(KActionReflector R)
    {
        R.Regist<KOpLimitDamage>(E_KActionType.KOpLimitDamage, "单次技能限制伤害");
    }
    protected override void OnEditorInfoChange()
    {
        this.Model = this.EditorInfo as LimitDamageInfo;
    }

    protected override void Start(KBaseAction parent)
    {
        base.Start(parent);
        SetParamValue(parent, Model.Target, out this.mTargetEntity);
        if (mTargetEntity != null)
        {
            var buffs = mTargetEntity.Model.AllBuffs;
            // A missing buff container or a missing config for either buff id ends the action with
            // no event raised.
            if (buffs == null)
            {
                return;
            }
            X_Buff.Data.Values config;
            if (X_Buff.Data.map.TryGetValue(Model.DamageBuffId, out config) == false)
            {
                return;
            }
            X_Buff.Data.Values maxValueConfig;
            if (X_Buff.Data.map.TryGetValue(Model.MaxDamageBuffId, out maxValueConfig) == false)
            {
                return;
            }
            this.mDamageValue = BuffInstantValueHelper.GetBuffTableInstantValue(config, SkillInfo == null ? null : SkillInfo.CasterEntity, SkillInfo, null).ToFix();
            var pool = KernalCache.Instance.PoolManager.KOpBuffList_Pool;
            var S = pool.Get();
            buffs.GetBuffs(Model.MaxDamageBuffId, S);
            // Finds this activation's buff among the target's buffs; the pooled list is returned
            // as soon as the search ends.
            KOpBuff curBuff = null;
            for (int i = 0, max = S.Count; i < max; ++i)
            {
                KOpBuff e = S[i];
                if (e.SkillOrder == SkillOrder)
                {
                    curBuff = e;
                    break;
                }
            }
            pool.Put(S);
            if (curBuff == null)
            {
                // The first hit of this activation starts a buff with a stored total of 0.
                curBuff = buffs.AddBuffWithoutSkillInfo(Model.MaxDamageBuffId);
                curBuff.SetBuffValue(LFixed.zero);
                curBuff.SetSkillOrder(SkillOrder);
            }
            LFixed curHurtedValue = curBuff.mBuffValue;
            int limit = BuffInstantValueHelper.GetBuffTableInstantValue(maxValueConfig, SkillInfo == null ? null : SkillInfo.CasterEntity, SkillInfo, null);
            // The allowance is the limit minus what this activation has already dealt; the granted
            // value is the smaller of it and the computed damage.
            LFixed leftDamageValue = limit - curHurtedValue;
            if (leftDamageValue > LFixed.zero)
            {
                this.mDamageValue = this.mDamageValue < leftDamageValue ? this.mDamageValue : leftDamageValue;
                curBuff.SetBuffValue(this.mDamageValue + curHurtedValue);
                EventTiming(1);
            }
            else
            {
                EventTiming(2);
            }
        }
    }
    /// <summary>
    /// Id 1 gives the damage value and id 2 the target; other ids get an empty param.
    /// </summary>
    protected override CommonActionParam GetInstantActionParam(int id)
    {
        CommonActionParam p = new CommonActionParam();
        switch (id)
        {
            case 1:
                p = this.mDamageValue;
                break;
            case 2:
                p.O = mTargetEntity;
                break;
        }
        return p;
    }

    /// <summary>
    /// Clears the value and the target before the base reset.
    /// </summary>
    protected override void Reset()
    {
        this.mDamageValue = LFixed.zero;
        this.mTargetEntity = null;
        base.Reset();
    }
}
}
