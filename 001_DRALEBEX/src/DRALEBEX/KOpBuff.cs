/*
 * Applies one table-configured buff to a target entity (DefenderInfo) and drives its effect for as
 * long as it lasts. Start reads the buff row by BuffId, rejects the buff if the target is immune,
 * then sets up the duration, value, use counters and immediate side effects before registering
 * with the target's buff container and applying the first value through ChangeValue. UpdateSelf
 * then runs once per frame: it advances the elapsed time, and Tick reapplies ChangeValue each time
 * the CD interval passes, until the duration ends, ForceRemove is set or the target dies.
 * ChangeValue sends each buff type to a damage path (Hurt → CalDamage → Hurt2, or Hurt3), a cure
 * path (CalCureValue → OnCure), or to purification, power and HP-cap handling. OnBeforeReset
 * undoes type-specific side effects, and Reset then clears every field back to its blank state.
 */
using System.Collections.Generic;
using System;

namespace DRALEBEX {
/// <summary>
/// A KBaseAction registered as E_ActionType.Buff. Its life runs Start, then UpdateSelf until it
/// returns FINISHED, then OnBeforeReset and Reset. Most members read mBuffInfo and DefenderInfo, so
/// they assume Start found a table row and a target was assigned.
/// </summary>
public class KOpBuff : KBaseAction {  
    #region public field
    public const int SPEED_BUFF_ID = 999;
    public const int ADD_HP_BUFF = 30008;

    /// <summary>
    /// Key into TBL.X_Buff. Start looks up the row with it, and several talent and property lookups
    /// are also keyed by it.
    /// </summary>
    public int BuffId;
    /// <summary>
    /// Replaced in Start by the table's buff_type, so any value set earlier is lost once a table
    /// row is found.
    /// </summary>
    public int BuffType;
    public int EffectType;
    /// <summary>
    /// Set true at the start of Start. It turns false when IsFilterBuff rejects the buff and again
    /// in Reset.
    /// </summary>
    public bool Active;
    /// <summary>
    /// When true, Start uses TargetValue as the buff value and ignores the table's instant value.
    /// </summary>
    public bool IsUseTargetValue;
    public int TargetValue;
    /// <summary>
    /// When true and IsUseTargetValue is false, Start multiplies the table instant value by
    /// TargetScale to get the buff value.
    /// </summary>
    public bool IsUseTargetScale;
    public LFixed TargetScale;
    public int ArmorVal;
    /// <summary>
    /// buff_param parsed as an int in Start. It falls back to 0 when the text is not a plain
    /// integer.
    /// </summary>
    public int Param;
    /// <summary>
    /// Free payload for callers. Reset sets it back to null.
    /// </summary>
    public object Content;

    /// <summary>
    /// Buff types this buff blocks. It is filled from buff_param only for ImmuneControl buffs, and
    /// stays null otherwise.
    /// </summary>
    private List<int> mImmuneList;   //免疫BUFFList
    public KBaseAction Partner;       //伴随者
    public KBaseAction Preposition;   //前置
    #endregion

    /// <summary>
    /// The two method-group delegates are cached in fields. Each later SetTimeout or AddBuff call
    /// then reuses one delegate instead of creating a new one. ImpactSkills gets capacity 8 because
    /// Start clears it and refills it each time the buff starts.
    /// </summary>
    public KOpBuff() {
        Model = new BuffActionInfo();
        SetEditorInfo(Model);
        mOnTimeOut = OnTimeOut;
        ForceRemove = false;
        ImpactSkills = new List<int>(8);
        GrayMode = true;       //灰色模式 默认开启
        Partner = null;
        mExecBeforeStart2 = ExecBeforeStart2;
    }

    /// <summary>
    /// Stack count. mBuffValue multiplies the per-stack value by it whenever it is above zero.
    /// </summary>
    public int OverLyingCount { get; private set; }  //叠加层数

    /// <summary>
    /// A refresh of the HP-cap element happens only when the count really changes and the caller
    /// asked for it. Setting 3 when the count is already 3 forces modifyValue to false, so nothing
    /// is refreshed.
    /// </summary>
    public void SetOverLyingCount(int value, bool modifyValue = true) {
        if (OverLyingCount != value) {
            OverLyingCount = value;
        } else {
            modifyValue = false;
        }
        if (modifyValue) {
            ModifyHpElementWhenValueChanged();
        }
    }

    /// <summary>
    /// Effective stack cap. ChangeOverLyingCount sets it from the table, and a talent can replace
    /// it. UpdateSelf compares against it for OverlyingCount buffs.
    /// </summary>
    public int MaxOverlyingCount { get; private set; }

    public void SetMaxOverlyingCount(int value) {
        MaxOverlyingCount = value;
    }

    /// <summary>
    /// Compares against the table's overlying_count, not MaxOverlyingCount. With overlying_count 3
    /// and OverLyingCount 3 it returns true; with overlying_count 0 it is always false.
    /// </summary>
    public bool IsMaxOverlying {
        get {
            if (mBuffInfo != null && mBuffInfo.overlying_count > 0) {
                return OverLyingCount >= mBuffInfo.overlying_count;
            }
            return false;
        }
    }

    /// <summary>
    /// Skills this buff applies to. Start clears and rebuilds it, and Reset clears it.
    /// </summary>
    public List<int> ImpactSkills { get; set; }   //受影响的技能 不填为全部
    public bool GrayMode { get; set; }            //灰色模式

    /// <summary>
    /// An empty or null list means the buff covers every skill. Otherwise skillId must appear in
    /// the list, found by a linear scan.
    /// </summary>
    public bool CheckImpactSkill(int skillId) {
        if (ImpactSkills == null || ImpactSkills.Count == 0) {
            return true;
        }
        for (int i = 0, count = ImpactSkills.Count; i < count; ++i) {
            int test = ImpactSkills[i];
            if (test == skillId) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Duration in the same units as the per-frame GameConfig.FTime step. Start fills it from the
    /// table's during divided by 1000 when no caller has preset a positive value.
    /// </summary>
    public LFixed mBuffDuring { get; private set; }
    /// <summary>
    /// When false, the buff is meant to survive its target's death. Start clears it for the two
    /// Misc action types, and Reset sets it back to true.
    /// </summary>
    public bool RemoveByDead = true;  //是否被死亡移除

    /// <summary>
    /// Requires DefenderInfo to be set, because control reductions are read from the target. The
    /// duration is multiplied by one minus the summed reduction. Example: equipment 20 gives 0.2,
    /// plus rune 0.1, plus talent 0 → 3s × 0.7 = 2.1s. If the sum reaches 1 or more, the duration
    /// becomes zero or negative, and Start then treats the buff as instant.
    /// </summary>
    public void SetBuffDuring(LFixed during) {
        mBuffDuring = during;
        //控制buff时长减免 目前控制buff 从装备、符文、天赋来减免
        //控制类BUFF 减免
        if (E_BuffType.IsCtrl(BuffType)) {
            LFixed reduceCtrlPercent = mTarget.Model.AllBuffs.GetValueByType(E_BuffType.ReduceCtrlTime) / LFixed._100;  //装备减免控制buff时间
            //符文减免
            KRuneInfo runeInfo = mTarget.Model.RuneInfo;
            if (runeInfo != null) {
                reduceCtrlPercent += runeInfo.RuneReduceCtrlTime;
            }
            // 天赋
            KTalentList talentList = mTarget.Model.AllTalents;
            if (talentList != null) {
                //累加
                reduceCtrlPercent += talentList.GetValue((int)E_Talent.ReduceCtrlTime);
            }
            mBuffDuring *= LFixed.one - reduceCtrlPercent;
        }
        // The caster's AddBuffDuringAndValue talent for this BuffId transforms the reduced
        // duration. The pooled property value is released after its result has been read.
        if (SkillInfo != null) {
            KTalentList checkTalent = SkillInfo.Parent.AllTalents;
            if (checkTalent != null) {
                KPropertyValue pr = checkTalent.GetPropertyValueByType((int)E_Talent.AddBuffDuringAndValue, BuffId);
                pr.SetBaseValue(mBuffDuring);
                mBuffDuring = pr.Result;
                KPropertyValue.Release(ref pr);
            }
        }
    }

    #region public methond
    /// <summary>
    /// Registers this action type with the reflector, so that KActionReflector can produce KOpBuff
    /// instances for E_ActionType.Buff.
    /// </summary>
    public static void SetUp(KActionReflector Reflector) {
        Reflector.Regist<KOpBuff>(E_ActionType.Buff, "技能BUFF阶段");
    }

    /// <summary>
    /// Returns true only when this buff carries an immune list that contains buffType. An empty or
    /// null list immunizes nothing.
    /// </summary>
    public bool CheckIsImmune(int buffType) {
        if (mImmuneList != null && mImmuneList.Count > 0) {
            return mImmuneList.Contains(buffType);
        }
        return false;
    }

    //BUFF_RAND_CRITICLE
    private int mMaxAddCriticleRandTimes = 0;
    private int mAddCriticleRandTimes = 0;
    /// <summary>
    /// Each true result uses up one charge, and the call that uses the last charge sets ForceRemove
    /// so the buff ends on its next update. With a maximum of 2, the first call returns true, the
    /// second returns true and flags removal, and any later call returns false. A maximum of 0
    /// never grants.
    /// </summary>
    public bool CanAddCriticleRand() {
        if (mAddCriticleRandTimes < mMaxAddCriticleRandTimes) {
            mAddCriticleRandTimes += 1;
            if (mAddCriticleRandTimes == mMaxAddCriticleRandTimes) {
                ForceRemove = true;
            }
            return true;
        }
        return false;
    }

    //BUFF_IMMUNE_CONTROL
    private int mMaxImmuneControlTimes = 0;
    private int mImmuneControlTimes = 0;
    /// <summary>
    /// Same charge rules as CanAddCriticleRand. Each blocked control uses one charge, and the last
    /// charge flags the buff for removal.
    /// </summary>
    public bool CanImmuneControl() {
        if (mImmuneControlTimes < mMaxImmuneControlTimes) {
            mImmuneControlTimes += 1;
            if (mImmuneControlTimes == mMaxImmuneControlTimes) {
                ForceRemove = true;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Shared use counter. It is filled for SkillAmpDamage and IncreaseOutDamage, and for
    /// BuffOrBuffChk from the first buff_param entry.
    /// </summary>
    private int mMaxAmpDamageTimes = 0;  //伤血类
    private int mAMPDamageTimes = 0;    //伤血类
    /// <summary>
    /// Same charge rules as CanAddCriticleRand. Hurt2, ExtraHurt and the BuffOrBuffChk check in
    /// Start each use up a charge whenever they take this buff's value.
    /// </summary>
    public bool CanAmpDamage() {
        if (mAMPDamageTimes < mMaxAmpDamageTimes) {
            mAMPDamageTimes += 1;
            if (mAMPDamageTimes == mMaxAmpDamageTimes) {
                ForceRemove = true;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// For BuffOrBuffChk buffs, the buff id that triggers the follow-up, and the id of the buff to
    /// add. They come from buff_param entries 1 and 2.
    /// </summary>
    public int INCIDENTAL_CheckedBuff;
    public int INCIDENTAL_AddBuff;
    public bool IsEscapePoint;
    public Vec3 fearSource;
    /// <summary>
    /// Amount added to the buff value per unit of elapsed time for INCREASE_SPEED buffs. UpdateSelf
    /// applies it each frame.
    /// </summary>
    private LFixed mAcceleratedSpeed;

    /// <summary>
    /// Must run after BuffType is read from the table. It sets HP to zero, marks the target dead,
    /// records who caused the kill, and hands the entity to MakeDeadAction.
    /// </summary>
    private void HandleCliffKill() {
        if (BuffType == E_BuffType.CLIFF_KILL && mTarget != null) {
            mTarget.Model.HP.SetCurrent(LFixed.zero);
            TargetDead = true;
            PowerOnKill();
            if (mTarget.Model.OffensiveData != null) {
                if (SkillInfo != null) {
                    mTarget.Model.OffensiveData.Attack(SkillInfo.Parent.ID);
                } else {
                    mTarget.Model.OffensiveData.MarkSelf();
                }
            }
            MakeDeadAction(mTarget);
        }
    }

    /// <summary>
    /// The order of steps matters. The table row must be loaded before filtering, since
    /// IsFilterBuff reads BuffType and EffectType. The value must be set before ChangeValue applies
    /// it. OnBuffAdded happens only for buffs that pass the filter.
    /// </summary>
    protected override void Start(KBaseAction parent) {
        base.Start(parent);

        //初始化状态
        ForceRemove = false;
        Active = true;

        //初始化表格数据
        if (!TBL.X_Buff.Data.map.TryGetValue(BuffId, out mBuffInfo)) {
            return;
        }

        if (mTarget != null && SkillInfo != null && mBuffInfo != null && mBuffInfo.show_hurt_effect == 1) {
            if (mTarget.EntityType == E_KernalEntityType.HERO) {
                mTarget.KDisplay.PlayHurtEffect(SkillInfo.CasterID);
            }
        }

        // AddLock is matched by a SubLock in Reset under the same lock_cmd_queue test, so the
        // target's command queue is unlocked once the buff ends.
        if (DefenderInfo.KCmdQueue != null && mBuffInfo.lock_cmd_queue == 1) {
            GrayMode = false;
            DefenderInfo.KCmdQueue.AddLock();
        }

        BuffType = mBuffInfo.buff_type;
        HandleCliffKill();
        if (BuffType == E_BuffType.MiscActionModify ||
            BuffType == E_BuffType.MiscDamageToIdleAction) {
            RemoveByDead = false;
        }
        mValueType = mBuffInfo.value_type;
        // TryParse writes 0 to Param when it fails, and the explicit assignment keeps that result.
        if (!int.TryParse(mBuffInfo.buff_param, out Param)) {
            Param = 0;
        }

        // Stackable buffs start at one stack, so mBuffValue equals the base value until more
        // stacks are added.
        if (mBuffInfo.overlying_count > 0) {
            OverLyingCount = 1;
        } //if

        EffectType = GetEffectType();

        //具有免疫BUFF不产出异常BUFF 移除一定要在设置表格数据之后
        if (IsFilterBuff()) {
            ForceRemove = true;
            Active = false;
            return;
        }

        //BUFF执行计算前的初始化
        if (mBuffDuring <= LFixed.zero) {
            SetBuffDuring(Fix.ToFix(mBuffInfo.during) / LFixed._1000);
        }

        if (SuckRatio <= LFixed.zero) {
            SuckRatio = Fix.ToFix(mBuffInfo.suck_ratio);
        }

        // Charge count from buff_param: an empty param gives 1, a parsed 0 becomes 1, and 4 stays
        // 4. Non-numeric text leaves the TryParse result at 0, so the buff never amplifies.
        if (BuffType == E_BuffType.SkillAmpDamage || BuffType == E_BuffType.IncreaseOutDamage) {
            if (StringExt.Filled(mBuffInfo.buff_param)) {
                if (int.TryParse(mBuffInfo.buff_param, out mMaxAmpDamageTimes)) {
                    mMaxAmpDamageTimes = mMaxAmpDamageTimes == 0 ? 1 : mMaxAmpDamageTimes;
                }
            } else {
                mMaxAmpDamageTimes = 1;
            }
            mAMPDamageTimes = 0;
        }

        if (BuffType == E_BuffType.ADD_CRITICLE_RAND) {
            if (StringExt.Filled(mBuffInfo.buff_param)) {
                if (int.TryParse(mBuffInfo.buff_param, out mMaxAddCriticleRandTimes)) {
                    mMaxAddCriticleRandTimes = mMaxAddCriticleRandTimes == 0 ? 1 : mMaxAddCriticleRandTimes;
                }
            } else {
                mMaxAddCriticleRandTimes = 1;
            }
            mAddCriticleRandTimes = 0;
        }

        if (BuffType == E_BuffType.ImmuneControl) {
            mMaxImmuneControlTimes = mBuffInfo.instant_value;
            mImmuneControlTimes = 0;
        }

        // buff_param must hold at least three comma-separated ints: charge count, the buff id to
        // watch for, and the buff id to add. They reuse the amp-damage counter.
        if (BuffType == E_BuffType.BuffOrBuffChk) {
            List<int> buffIncident = KernalCache.Instance.SplitManager.GetListInt(mBuffInfo.buff_param, ',');
            mMaxAmpDamageTimes = buffIncident[0];
            mAMPDamageTimes = 0;
            INCIDENTAL_CheckedBuff = buffIncident[1];
            INCIDENTAL_AddBuff = buffIncident[2];
        }

        // The added amount is stored so OnBeforeReset can remove exactly the same amount from the
        // target's critical info. This path dereferences SkillInfo.
        if (BuffType == E_BuffType.IncreaseCriticalPercent && mTarget.Model.CriticleInfo != null) {  //增加暴击概率BUFF
            increasedCriticalPercent = BuffInstantValueHelper.GetBuffTableInstantValue(mBuffInfo.id, SkillInfo.CasterEntity, SkillInfo, this);
            mTarget.Model.CriticleInfo.AddRand(increasedCriticalPercent);
        }

        if (BuffType == E_BuffType.IncreaseCriticalMultiplier && mTarget.Model.CriticleInfo != null) {//增加暴击伤害BUFF
            increasedCriticalMultiplier = BuffInstantValueHelper.GetBuffTableInstantValue(mBuffInfo.id, SkillInfo.CasterEntity, SkillInfo, this);
            mTarget.Model.CriticleInfo.AddPow(increasedCriticalMultiplier);
        }

        if (BuffType == E_BuffType.INCREASE_SPEED) {
            if (StringExt.Filled(mBuffInfo.buff_param)) {
                mAcceleratedSpeed = LFixed.Parse(mBuffInfo.buff_param);
            } else {
                mAcceleratedSpeed = LFixed.zero;
            }
        }

        // ExecuteImpactSkills runs after BuffType is known because it chooses skill locks by type.
        // The immune list is built only for ImmuneControl buffs.
        ExecuteImpactSkills();
        ExecuteNagativeLogic();
        if (BuffType == E_BuffType.ImmuneControl) {
            ExecuteImmuneBuffList();
        }

        // Raises the target's current HP to at least the table's instant_value. HP already above
        // that value is left alone.
        if (BuffType == E_BuffType.MinimunCureValueBuff) {
            if (mTarget != null) {
                KHpInfo hpInfo = mTarget.Model.HP;
                if (hpInfo != null) {
                    LFixed minimumValue = Fix.ToFix(mBuffInfo.instant_value);
                    if (hpInfo.Current < minimumValue) {
                        hpInfo.Current = minimumValue;
                    }
                }
            }
        }

        // Registers the buff in the target's container, which is where other buffs and damage code
        // find it through type lookups.
        IKBuffHandler buffHander = DefenderInfo.Model.AllBuffs;
        if (buffHander != null) {
            buffHander.OnBuffAdded(this);
        }

        if (mTarget.KNotifier != null && EffectType == E_EffectType.BT_DeBuff) {
            mTarget.KNotifier.DispatchCmd(E_CMD.GET_HURT);
        }
        // A DEMAGE buff with zero duration is a one-off hit, so the bullet-hurt command is sent in
        // addition to any debuff notice.
        if (mTarget.KNotifier != null && BuffType == E_BuffType.DEMAGE && mBuffDuring == 0) {
            mTarget.KNotifier.DispatchCmd(E_CMD.GET_BULLET_HURT);
        }

        if (BuffType == E_BuffType.DEATH_IMMEDIATELY && mTarget != null) {
            // An elected king is killed only when the buff's apply_type is InstantKill. Any other
            // target dies whenever this type applies.
            if (!mTarget.Model.IsElectedKing || mBuffInfo.apply_type == (int)E_BuffApplyType.InstantKill) {
                mTarget.Model.HP.SetCurrent(LFixed.zero);
                TargetDead = true;
                PowerOnKill();
                if (mTarget.Model.OffensiveData != null) {
                    if (SkillInfo != null) {
                        mTarget.Model.OffensiveData.Attack(SkillInfo.Parent.ID);
                    } else {
                        mTarget.Model.OffensiveData.MarkSelf();
                    }
                }
                MakeDeadAction(mTarget);
            }
        }

        // A buff lasting no more than one frame step is instant: UpdateSelf then waits only for
        // its effect. Otherwise the table circle in milliseconds becomes the tick interval, so 500
        // gives 0.5. A circle of 0 creates no CD, and Tick never fires.
        if (mBuffDuring <= GameConfig.FTime){
            mNeedContinueUpdate = false;
        } else {
            mNeedContinueUpdate = true;
            if (mBuffInfo.circle > LFixed.zero) {
                LFixed hitSpace = Fix.ToFix(mBuffInfo.circle)/LFixed._1000; //判定CD 
                mCD = KCache.CDTool.CreateCD(hitSpace, false);
            }
        }

        // Picks the buff value source: an explicit caller value, the table value scaled by
        // TargetScale, or the table value as is. All three skip the HP element refresh, because
        // that element is created later in ChangeValue.
        if (IsUseTargetValue) {
            SetBuffValue(TargetValue, false);
        } else if (IsUseTargetScale) {
            int val = BuffInstantValueHelper.GetBuffTableInstantValue(mBuffInfo, SkillInfo == null ? null : SkillInfo.CasterEntity, SkillInfo, this);
            SetBuffValue(TargetScale * val);
        } else {
            int val = BuffInstantValueHelper.GetBuffTableInstantValue(mBuffInfo, SkillInfo == null ? null : SkillInfo.CasterEntity, SkillInfo, this);
            SetBuffValue(val, false);
        } //if
        // Passes false for the same reason: no HP-cap element exists yet when Start reaches this
        // call.
        ModifyBuffValue(false);

        //清除别的特效
        if (mNeedContinueUpdate) {
            KernalEntityModel targetModel = DefenderInfo.Model;
            switch (mBuffInfo.replace) {
            case (int)E_BuffReplace.DeleteById:  //根据ID 移出
                ForeceRemoveId(BuffId, targetModel); break;
            case (int)E_BuffReplace.DeleteByType:   //根据类型 移出
                ForeceRemoveType(BuffType, targetModel); break;
            }
        }

        if (StringExt.Filled(mBuffInfo.atr_effect)) {
            MakeEffect();
        } else {
            mEffectFinished = true;
        }

        //效果提前
        ChangeOverLyingCount();
        ChangeValue(BuffType, (int)mBuffValue);

        // Looks for BuffOrBuffChk buffs on the caster that watch this BuffId and still have
        // charges. The first match adds its follow-up buff to the same defender and stops the
        // loop, so at most one follow-up is added. The pooled list goes back to the pool
        // afterwards.
        if (SkillInfo != null && SkillInfo.Parent != null) {
            List<KOpBuff> buffs = KernalCache.Instance.PoolManager.KOpBuffList_Pool.Get();
            SkillInfo.Parent.AllBuffs.GetBuffsByType(E_BuffType.BuffOrBuffChk, buffs);
            for (int i = 0, count = buffs.Count; i < count; ++i) {
                KOpBuff validInfo = buffs[i];
                if (validInfo.INCIDENTAL_CheckedBuff == BuffId && validInfo.CanAmpDamage()) {
                    AddBuff(validInfo.INCIDENTAL_AddBuff, DefenderInfo, null, null, false);
                    break;
                }
            }
            KernalCache.Instance.PoolManager.KOpBuffList_Pool.Put(buffs);
        }

        // For debuffs, command "24" is sent to the caster's skill entity with this buff as its
        // argument.
        if (EffectType == E_EffectType.BT_DeBuff && SkillInfo != null) {
            KernalEntity e = SkillInfo.Entity;
            if (e != null) {
                e.KNotifier.DispatchCmd("24", this);
            }
        }
    }

    /// <summary>
    /// Reads heal_add_param as "type,ratio", with the ratio in ten-thousandths. Type 1 uses base
    /// total HP, 2 additional HP, and 3 total HP. The HP comes from the caster, or from the
    /// caster's parent when the caster is a skill entity. Example: "1,500" with a base total of
    /// 2000 → 2000 × 0.05 = 100. Any other entry count or type returns 0.
    /// </summary>
    public int AddHealAddition() {
        if (SkillInfo != null && SkillInfo.Config != null && SkillInfo.Parent != null) {
            if (StringExt.Filled(SkillInfo.Config.heal_add_param)) {
                var splitM = KernalCache.Instance.SplitManager;
                List<int> param = splitM.GetListInt(SkillInfo.Config.heal_add_param, ',');

                if (param.Count == 2) {
                    LFixed ratio = Fix.ToFix(param[1])/LFixed._10000;
                    int calType = param[0];
                    LFixed baseValue = LFixed.zero;

                    KHpInfo hpInfo;
                    if (SkillInfo.Parent.Entity.EntityType == E_KernalEntityType.SKILL) {
                        hpInfo = SkillInfo.Parent.Entity.GetParentEntity().Model.HP;
                    } else {
                        hpInfo = SkillInfo.Parent.HP;
                    }

                    if (hpInfo == null) {
                        return (int)LFixed.zero;
                    }

                    if (calType == 1) {
                        baseValue = hpInfo.GetBaseTotal() * ratio;
                    } else if (calType == 2) {
                        baseValue = hpInfo.GetAdditional() * ratio;
                    } else if (calType == 3) {
                        baseValue = hpInfo.GetTotal() * ratio;
                    }

                    return baseValue.round;
                }
            }
        }
        return 0;
    }
    #endregion

    #region private methond
    //免疫BUFF列表
    private void ExecuteImmuneBuffList() {
        // The list is replaced only when buff_param is filled. Otherwise the null that Reset set
        // stays in place, and CheckIsImmune reports nothing.
        if (mBuffInfo != null && StringExt.Filled(mBuffInfo.buff_param)) {
            mImmuneList = KernalCache.Instance.SplitManager.GetListInt(mBuffInfo.buff_param, ',');
        }
    }

    //执行阻止技能 BUFF_CAST
    private void ExecuteImpactSkills() {
        // Rebuilds ImpactSkills from impact_skills and then adds type-specific locks. The result
        // matters because CheckImpactSkill treats an empty list as all skills.
        ImpactSkills.Clear();
        if (mBuffInfo == null) {
            return;
        }
        if (StringExt.Filled(mBuffInfo.impact_skills)) {
            List<int> catchSkill = KernalCache.Instance.SplitManager.GetListInt(mBuffInfo.impact_skills, ',');
            for (int i = 0, imax = catchSkill.Count; i < imax; ++i) {
                ImpactSkills.Add(catchSkill[i]);
            }
        }

        //根据BUFF类型去移除技能
        switch (BuffType) {
        // All these types lock every skill the target's hero config lists. Three of them add extra
        // behaviour: stealth freezes animation, sleep plays idle, and escape reports a zero hurt.
        case E_BuffType.LOCK_SKILL:
        case E_BuffType.BanSkillToIdl:
        case E_BuffType.BanSkillCrazy:
        case E_BuffType.BanSkillFear:
        case E_BuffType.BanBruteForce:
        case E_BuffType.BanMoveToFear:
        case E_BuffType.TargetNoAction:
        case E_BuffType.EscapeAttack:
        case E_BuffType.MiscStealthWithReturn: {
                DisabledAllSkill();
                if (BuffType == E_BuffType.MiscStealthWithReturn) {  //目标动画静止
                    StopAnimtor();
                    int changeType = 0;
                    // buff_param 1 blackens the target and 2 makes it transparent. The returned
                    // material index is kept so OnBeforeReset can restore it. Other values change
                    // nothing.
                    if (StringExt.Filled(mBuffInfo.buff_param) && int.TryParse(mBuffInfo.buff_param, out changeType)) {
                        if (changeType == 1) {
                            mMaterialIndex = mTarget.KDisplay.ChangeMaterialWithStack(MaterialIndexConst.Blacken);
                        } else if (changeType == 2) {
                            mMaterialIndex = mTarget.KDisplay.ChangeMaterialWithStack(MaterialIndexConst.Transparent);
                        }
                    }
                }
                if (BuffType == E_BuffType.BanSkillToIdl) { //沉睡 动画状态更改为IDLE状态
                    PlayIdleAction();
                }
                if (BuffType == E_BuffType.EscapeAttack) {
                    ReportHeroHurt(0);
                }
                break;
            }
        // Locks only the skills whose skill_style appears in buff_param.
        case E_BuffType.LOCK_SKILL_STYLE:
            DisabledSkillStyle();
            break;
        }
    }

    /// <summary>
    /// Returns true when the buff must be rejected. Debuffs on heroes are refused during
    /// invincibility or when an active buff grants immunity to this type. Any entity type can also
    /// be immune through its entity-type table row.
    /// </summary>
    private bool IsFilterBuff() {
        if (mTarget.EntityType == E_KernalEntityType.HERO &&
            EffectType == E_EffectType.BT_DeBuff) {
            KernalEntityModel targetModel = mTarget.Model;
            KEntityStateInfo entityStateInfo = targetModel.EntityStateInfo;
            // 无敌和免疫异常状态的不加减益BUFF
            if (entityStateInfo.InvincibleHit || entityStateInfo.Invincible) {
                return true;
            }
            // 各种免疫不加BUFF 负面BUFF
            if (targetModel.AllBuffs.IsImmune(BuffType)) {
                return true;
            }
        }

        if (BuffImmune.CanImmuneBuffType(mTarget, BuffType)) {
            return true;
        }

        //若BUFF不是免疫的 检查表格限制类型
        if (mBuffInfo == null) {
            return false;
        }
        int targetType = mTarget.EntityType;
        string affectTargetStr = mBuffInfo.affect_target;
        // When affect_target is filled it acts as a whitelist. isFilter becomes true only if the
        // target's entity type is listed, and the buff is rejected when it stays false.
        if (StringExt.Filled2(affectTargetStr)) {
            List<int> affectTarget = KernalCache.Instance.SplitManager.GetListInt(affectTargetStr, ',');

            bool isFilter = false;
            for (int i = 0, imax = affectTarget.Count; i < imax; ++i) {
                if (affectTarget[i] == targetType) {
                    isFilter = true;
                    break;
                }
            }
            if (isFilter == false) {
                return true;
            }
        } else {
            // With no affect_target, summons, bastions, bases and shields accept only the listed
            // buff types and reject all others. Pawns accept everything, and other entity types
            // fall through and are accepted.
            switch (targetType) {
            case E_KernalEntityType.SUMMON:
            case E_KernalEntityType.BASTION:
            case E_KernalEntityType.Base:
            case E_KernalEntityType.SHIELD:
                switch (mBuffInfo.buff_type) {
                case E_BuffType.Surrozyte:
                case E_BuffType.IncreaseHighestDamage:
                case E_BuffType.DamagePerSecond:
                case E_BuffType.OutDamage:
                case E_BuffType.Binding:
                case E_BuffType.TargetNoAction:
                case E_BuffType.Sacrifice:
                case E_BuffType.DEMAGE:
                case E_BuffType.OutDamagePerSecond:
                case E_BuffType.AbsorbHPCure:
                case E_BuffType.SkillAmpDamageValueByCaster:
                case E_BuffType.INCREASE_HP_UPPER:
                    return false;
                default:
                    return true;
                }
            case E_KernalEntityType.PAWN:
                return false;
            }
        }

        //若BUFF不免疫 检查表格限制类型
        return false;
    }

    /// <summary>
    /// Skips buffs a unit applies to itself. For types in NEGATIVE_LIST, it restarts the attacker's
    /// initiative combat timer (and the card owner's when the attacker is a skill entity) and the
    /// defender's passive combat timer. It also strips born speed buffs from each side.
    /// </summary>
    private void ExecuteNagativeLogic() {
        if (DefenderInfo == null) {
            return;
        }
        if (SkillInfo == null || SkillInfo.Entity == null) {
            return;
        }
        bool isSelf = DefenderInfo == SkillInfo.Entity;
        if (isSelf) {
            return;
        }
        if (E_BuffType.NEGATIVE_LIST.Contains(BuffType)) {
            if (SkillInfo.Entity.EntityType == E_KernalEntityType.SKILL) {
                KernalEntity parentEntity = SkillInfo.Entity;
                KernalEntity cardOwner = parentEntity.ParentEntity.Lock();
                if (cardOwner != null) {
                    cardOwner.Model.FightStatus.ResetInitiativeCombatTime();
                    cardOwner.Model.AllBuffs.CheckAndRemoveBornSpeedBuff();
                }
            }
            KernalEntityModel attackModel = SkillInfo.Entity.Model;
            if (attackModel.FightStatus != null) {
                attackModel.FightStatus.ResetInitiativeCombatTime();
            }
            if (attackModel.AllBuffs != null) {
                attackModel.AllBuffs.CheckAndRemoveBornSpeedBuff();
            }
            KernalEntityModel defendModel = DefenderInfo.Model;
            if (defendModel.FightStatus != null) {
                defendModel.FightStatus.ResetPassiveCombatTime();
            }
            if (defendModel.AllBuffs != null) {
                defendModel.AllBuffs.CheckAndRemoveBornSpeedBuff();
            }
            if (DefenderInfo.EntityType == E_KernalEntityType.HERO) {
                defendModel.AllBuffs.CheckAndRemoveBornSpeedBuff();
            }
        }
    }

    private void ForeceRemoveId(int id, KernalEntityModel model) {
        model.AllBuffs.RemoveByID(id);
    }

    private void ForeceRemoveType(int type, KernalEntityModel model) {
        KBuffData buffs = model.AllBuffs;
        buffs.RemoveByType(type);
    }

    //生命值比例Buff
    private void ModifyHpElementWhenValueChanged() {
        if (DefenderInfo == null || DefenderInfo.Model == null) {
            return;
        }
        if (BuffType != E_BuffType.INCREASE_HP_UPPER) {
            return;
        }
        KHpInfo hpInfo = DefenderInfo.Model.HP;
        if (hpInfo == null) {
            return;
        }
        hpInfo.ChangeHpRatioElement(hpElementIndex, mBuffValue, mValueType);
    }

    /// <summary>
    /// Index 0 means no HP element is held. Adding happens only while the index is 0, so repeated
    /// ticks do not stack elements. Removal stores whatever index RemoveHpRatioElement returns.
    /// </summary>
    private void ExecuteIncreaseHpUpper(bool isAdd) {
        if (DefenderInfo == null || DefenderInfo.Model == null) {
            return;
        }
        KHpInfo hpInfo = DefenderInfo.Model.HP;
        if (hpInfo != null) {
            if (isAdd) {
                if (hpElementIndex == 0) {
                    hpElementIndex = hpInfo.AddHpRatioElement(mBuffValue, mValueType);
                }
            } else {
                if (hpElementIndex > 0) {
                    hpElementIndex = hpInfo.RemoveHpRatioElement(hpElementIndex);
                }
            }
        }
    }

    /// <summary>
    /// Stacked value. With a per-stack value of 5 and 3 stacks it is 15, and with 0 stacks it is
    /// the raw 5.
    /// </summary>
    public LFixed mBuffValue {
        get {
            return OverLyingCount > 0 ? buffValue * OverLyingCount : buffValue;
        }
    }

    public void SetBuffValue(int val, bool modifyValue = true) {
        SetBuffValue(Fix.ToFix(val), modifyValue);
    }

    /// <summary>
    /// Compares the raw fixed-point bits. An unchanged value skips the HP element refresh even when
    /// one was requested.
    /// </summary>
    public void SetBuffValue(LFixed val, bool modifyValue = true) {
        if (buffValue.L != val.L) {
            buffValue = val;
        } else {
            modifyValue = false;
        }
        if (modifyValue) {
            ModifyHpElementWhenValueChanged();
        }
    }

    /// <summary>
    /// The attacker is resolved to its parent when it is a skill entity, so talents come from the
    /// real owner. The talent takes the stacked mBuffValue as input, and its rounded result
    /// replaces the per-stack buffValue.
    /// </summary>
    public void ModifyBuffValue(bool modifyValue = true) {
        if (SkillInfo == null) {
            return;
        }
        KernalEntity updateAttackEntity = SkillInfo.Entity;
        if (updateAttackEntity.EntityType == E_KernalEntityType.SKILL) {
            KernalEntity parentEntity = updateAttackEntity.GetParentEntity();
            if (parentEntity != null) {
                updateAttackEntity = parentEntity;
            }
        }
        KTalentList checkTalent = updateAttackEntity.Model.AllTalents;
        if (checkTalent != null && checkTalent.HasTalentType((int)E_Talent.AddCostumeIDBuffValue)) {
            KPropertyValue pr = checkTalent.GetPropertyValueByType((int)E_Talent.AddCostumeIDBuffValue, BuffId);
            pr.SetBaseValue(Fix.ToFix(mBuffValue));
            buffValue = Fix.ToFix(pr.Result.round);
            KPropertyValue.Release(ref pr);
        }
        if (modifyValue) {
            ModifyHpElementWhenValueChanged();
        }
    }

    //BUFF 效果值类型
    public int mValueType { get; private set; }

    public void SetValueType(int type) {
        mValueType = type;
    }

    // 创建BUFF特效
    private void MakeEffect() {
        if (mBuffInfo == null) {
            return;
        }
        if (mBuffDuring <= LFixed.zero) {
            mEffectFinished = true;
            return;
        }
        
        int teamId = 0;
        int casterSkinId = 0;
        KernalEntity effectOwnerEntity = null;
        if (SkillInfo != null) {
            effectOwnerEntity = SkillInfo.Entity;
            if (effectOwnerEntity != null) {
                teamId = effectOwnerEntity.Model.TeamID;
                casterSkinId = SkillInfo.GetCasterSkinID;
            }
        } else {
            effectOwnerEntity = DefenderInfo;
            if (DefenderInfo != null) {
                teamId = effectOwnerEntity.Model.TeamID;
                casterSkinId = effectOwnerEntity.GetParentEntityOrSelf().Model.SkinID%100;
            }
        }

        string curEffectPath=null;
        if (StringExt.Filled2(mBuffInfo.atr_effect)) {
            curEffectPath = GetCurActiveEffectPath(mBuffInfo.atr_effect);
            mEffect = KCache.Factory.CreateSkillEntity(curEffectPath, null, casterSkinId, teamId, effectOwnerEntity, 
                        true, false, false, false, false);
        }
        if (mEffect == null) {
            mEffectFinished = true;
            return;
        }

        // Instant buffs count their effect as done at once. Lasting buffs time the effect either
        // from the table's during, when effect_loop is 1, or from the resource config matched by
        // the path's sub-name. With no config entry the effect counts as finished.
        if (!mNeedContinueUpdate) {
            mEffectFinished = true;
        } else {
            mEffectFinished = false;
            LFixed during = LFixed.zero;
            if (mBuffInfo.effect_loop == 1) {
                during = Fix.ToFix(mBuffInfo.during);
            } else {
                string key = KCache.PathSubStrManager.GetSubName(curEffectPath);
                if (!TBL.X_SkillResConfig.Data.map.ContainsKey(key)) {
                    mEffectFinished = true;
                    return;
                }
                TBL.X_SkillResConfig.Data.Values refConfig = TBL.X_SkillResConfig.Data.map[key];                
                during = Fix.ToFix(refConfig.during);
            }
            SetTimeout(mOnTimeOut, during);
        }

        // Unknown or empty effect_point names keep the BODY_2 default.
        byte bindPointId = AttachPointConvertor.BODY_2;
        switch (mBuffInfo.effect_point) {
        case "FIRE":     bindPointId = AttachPointConvertor.FIRE; break;
        case "HEAD":     bindPointId = AttachPointConvertor.HEAD; break;
        case "BODY_1":   bindPointId = AttachPointConvertor.BODY_1; break;
        case "BODY_2":   bindPointId = AttachPointConvertor.BODY_2; break;
        case "BODY_3":   bindPointId = AttachPointConvertor.BODY_3; break;
        case "BODY_4":   bindPointId = AttachPointConvertor.BODY_4; break;
        case "BODY_5":   bindPointId = AttachPointConvertor.BODY_5; break;
        case "BODY_6":   bindPointId = AttachPointConvertor.BODY_6; break;
        case "BODY_7":   bindPointId = AttachPointConvertor.BODY_7; break;
        case "DYNAMIC_0":bindPointId = AttachPointConvertor.DYNAMIC_0; break;
        case "DYNAMIC_1":bindPointId = AttachPointConvertor.DYNAMIC_1; break;
        case "DYNAMIC_2":bindPointId = AttachPointConvertor.DYNAMIC_2; break;
        case "DYNAMIC_3":bindPointId = AttachPointConvertor.DYNAMIC_3; break;
        case "DYNAMIC_4":bindPointId = AttachPointConvertor.DYNAMIC_4; break;
        case "DYNAMIC_5":bindPointId = AttachPointConvertor.DYNAMIC_5; break;
        } //switch
        mEffect.AttachTo(DefenderInfo, LFixed.zero, LFixed.zero, LFixed.zero, bindPointId, KLockMode.LockFollow, true);
    }

    /// <summary>
    /// Returns the born-accelerate effect path instead of the table path only when hero info maps
    /// this BuffId to effect type 1 and the defender has that path filled. Every other case returns
    /// defaultPath.
    /// </summary>
    private string GetCurActiveEffectPath(string defaultPath) {
        string curEffectPath = defaultPath;
        int effectType = 0;
        if (VMConfig.HeroInfo == null) {
            return curEffectPath;
        }
        Dictionary<int, int> buffId2BattleEffect = VMConfig.HeroInfo.BuffId2BattleEffectType;
        if (buffId2BattleEffect == null) {
            return curEffectPath;
        } else if (!buffId2BattleEffect.TryGetValue(BuffId, out effectType)) {
            return curEffectPath;
        }
        if (effectType != 1) { //加速
            return curEffectPath;
        }
        if (DefenderInfo == null || DefenderInfo.Model == null) {
            return curEffectPath;
        }
        KBattleEffectsInfo battleEffects = DefenderInfo.Model.BattleEffectsInfo;
        if (battleEffects == null) {
            return curEffectPath;
        }
        string path = battleEffects.BornAccelerateEffectPath;
        if (!StringExt.Filled(path)) {
            return curEffectPath;
        }
        curEffectPath = path;
        return curEffectPath;
    }

    /// <summary>
    /// Timer callback from MakeEffect. UpdateSelf reads the flag only for instant buffs.
    /// </summary>
    private void OnTimeOut(ITimerContext ti) {
        mEffectFinished = true;
    }

    #region 治疗效果值计算
    //作用对象身上身上被治疗BUFF的值
    private LFixed CalCureValue(LFixed val, KernalEntityModel targetModel) {
        if (SkillInfo != null && SkillInfo.Parent != null) {
            KernalEntityModel realCastModel = SkillInfo.Parent;
            KernalEntity argumentsEntity = realCastModel.Entity;
            if (argumentsEntity.EntityType == E_KernalEntityType.SKILL) {
                realCastModel = argumentsEntity.ParentEntity.Lock().Model;
            }
            if (realCastModel != null) {    //BUFF施法者有治疗BUFF
                if (realCastModel.AllBuffs.HasBuffType(E_BuffType.ADD_CURE_EFFECT)) {
                    KPropertyValue pr = realCastModel.AllBuffs.GetPropertyValueByType(E_BuffType.ADD_CURE_EFFECT);
                    pr.SetBaseValue(Fix.ToFix(val));
                    val = pr.Result;
                    KPropertyValue.Release(ref pr);
                }
                LFixed cureAdd = LFixed.zero;    //增加治疗效果天赋
                if (realCastModel.AllTalents.HasTalentType((int)E_Talent.AddCureInRatio)) {
                    cureAdd = realCastModel.AllTalents.GetValue((int)E_Talent.AddCureInRatio, SkillInfo.SkillID);
                }
                //施法者治疗加成 = 施法者「治疗加成」 X 技能的「治疗加成」 X 施法者「符文治疗加成」
                if (realCastModel.CureInfo != null && realCastModel.RuneInfo != null) {
                    LFixed castoFinalCure = realCastModel.CureInfo.CureIncRatio * (cureAdd + 1) * (realCastModel.RuneInfo.RuneCureRatio + 1);
                    if (castoFinalCure.L != LFixed.one.L) {
                        val *= castoFinalCure;
                    }
                }
            }
        }
        // This target-side factor applies only when the target has talents and rune info, and it
        // is skipped when it equals exactly 1.
        if (targetModel != null && targetModel.AllTalents != null && targetModel.RuneInfo != null) {
            LFixed addCure = LFixed.one + targetModel.RuneInfo.RuneBCureRatio;
            if (addCure.L != LFixed.one.L) {
                val *= addCure;
            }
        }
        return val;
    }
    #endregion

    /// <summary>
    /// Applies one hit of the buff value by type. isHurtDeadHero records that the target was not
    /// really dead before the hit, so the damage check at the end reacts only to a death this call
    /// caused.
    /// </summary>
    public void ChangeValue(int buffType, int value, bool overtime = false) {
        if (mTarget == null) {
            return;
        }
        KernalEntityModel targetModel = mTarget.Model;
        if (targetModel == null) {
            return;
        }

        bool isHurtDeadHero = false;
        if (targetModel.HP != null) {
            isHurtDeadHero = !targetModel.HP.IsRealDead;            
        }

        switch (buffType) {
        // Armor break: the damage is a percent of max HP, computed through Hurt3, so crit and
        // attacker modifiers do not apply.
        case E_BuffType.OutDamageCrazy: {  //破防
                if (targetModel == null || targetModel.HP == null) {
                    return;
                }
                if (!targetModel.HP.IsDead && value > 0) {
                    Hurt3(value);
                }
                break;
            }
        // The target's current HP is the base damage, and it still goes through the full CalDamage
        // and Hurt2 pipeline.
        case E_BuffType.ExplodeDamage: {    //引爆
                if (targetModel == null || targetModel.HP == null) {
                    return;
                }
                if (!targetModel.HP.IsDead) {
                    int damageBaseCurHP = (int)targetModel.HP.Current;
                    Hurt(ref damageBaseCurHP);
                }
                break;
            }
        case E_BuffType.DEMAGE:     //伤害
        case E_BuffType.DamagePerSecond: {   //伤血 每秒固定伤害（单体）
                if (targetModel == null || targetModel.HP == null) {
                    return;
                }
                // Debuff damage is dropped entirely while the target is invincible. Hurt writes
                // the CalDamage result back into value, and that result is what the buff message
                // reports.
                if (!targetModel.HP.IsDead && value > 0) {
                    KEntityStateInfo entityStateInfo = targetModel.EntityStateInfo;
                    if (entityStateInfo != null && EffectType == E_EffectType.BT_DeBuff) {
                        if (entityStateInfo.InvincibleHit || entityStateInfo.Invincible) {
                            return;
                        }
                    }
                    Hurt(ref value);
                }
                break;
            }
        case E_BuffType.Sacrifice: {     //牺牲(百分伤)
                if(!targetModel.HP.IsDead && value > 0) {
                    KEntityStateInfo entityStateInfo = targetModel.EntityStateInfo;
                    if(entityStateInfo.InvincibleHit || entityStateInfo.Invincible) {
                        if(EffectType == E_EffectType.BT_DeBuff) {
                            return;
                        }
                    }
                    // Damage grows with missing HP: paramPercent × (1 − HP ratio) × value / 100.
                    // Example: param 50, ratio 0.6, value 100 → 50 × 0.4 × 100 / 100 = 20, which
                    // then goes through Hurt. A non-numeric param causes no damage.
                    int paramPercent;
                    if(mBuffInfo != null && StringExt.Filled2(mBuffInfo.buff_param) && int.TryParse(mBuffInfo.buff_param, out paramPercent)) {
                        int baseHp = (int)(paramPercent*(1-targetModel.HP.GetRatio())*value/LFixed._100);
                        Hurt(ref baseHp);
                    }
                }                
                break;
            }
        case E_BuffType.CURE: {    //治疗
                // Power is credited with the raw table value. Heal addition and cure multipliers
                // are applied afterwards, and the final figure replaces value for the buff
                // message.
                if (!targetModel.HP.IsDead) {
                    PowerOnCure(MathX.Abs(value));

                    value += AddHealAddition();    //治疗加成
                    value = CalCureValue(Fix.ToFix(value), targetModel).round;   //增加的治疗量
                    OnCure(targetModel, Fix.ToFix(value));
                }
                break;
            }
        case E_BuffType.AbsorbHPCure: {   //全缺失生命
                // Heals value percent of missing base HP. Example: base total 1000, current 400,
                // value 50 → 600 × 50 / 100 = 300 before cure multipliers.
                if (targetModel.ResurgenceInfo.IsAlive) {
                    LFixed absorbHP = targetModel.HP.GetBaseTotal() - targetModel.HP.Current;
                    absorbHP = absorbHP * value / LFixed._100;
                    absorbHP = CalCureValue(absorbHP, targetModel);
                    OnCure(targetModel, absorbHP);
                }
                break;
            }
        case E_BuffType.CURE_BY_CONSTANT_PERCENTAGES: {   //基础生命值百分比治疗
                if (!targetModel.HP.IsDead) {
                    // Heals value percent of base total HP. Example: 2000 × 10 / 100 = 200, and
                    // PowerOnCure receives that converted amount.
                    value = (int)(targetModel.HP.GetBaseTotal() * value / LFixed._100);
                    PowerOnCure(MathX.Abs(value));

                    LFixed cureVal = CalCureValue(Fix.ToFix(value), targetModel);
                    OnCure(targetModel, cureVal);
                }
                break;
            }
        case E_BuffType.PurifyByType: {  //根据BUFF类型进行移除
                // Removes the buff types listed in buff_param. With no list, all negative buffs
                // are removed.
                if (mBuffInfo != null && StringExt.Filled2(mBuffInfo.buff_param)) {
                    List<int> purifyBuffTypes = KernalCache.Instance.SplitManager.GetListInt(mBuffInfo.buff_param, ',');
                    targetModel.AllBuffs.RemoveBuffByTypeList(purifyBuffTypes);
                } else {
                    targetModel.AllBuffs.RemoveNegativeBuff();
                }
                break;
            }
        case E_BuffType.AddSpecialPower: {  //增加特殊类型的充能值BUFF 默认小技能 参数填1 生命相关技能填 2
                ExecuteAddPower();
                break;
            }
        case E_BuffType.INCREASE_HP_UPPER: //增加生命值上限
            ExecuteIncreaseHpUpper(true); break;
        case E_BuffType.ExtraEffectBuff: { //额外同时效果BUFF
                NormalAddBuff();
                break;
            }
        case E_BuffType.FEIGN_DEATH: {//伪死
                if (targetModel.HP != null) {
                    targetModel.HP.SetFeignDead(true);
                } 
                break;
            }
        } //switch

        SendBuffValueMsg(value);

        //根据结果类型进行结果判定  BUFF造成的伤害和治疗测试
        switch (buffType) {
        case E_BuffType.DEMAGE:
        case E_BuffType.Sacrifice:
        case E_BuffType.OutDamageCrazy:
        case E_BuffType.ExplodeDamage: {
                if (mTarget.EntityType == E_KernalEntityType.SHIELD) {
                    return;
                }
                if (isHurtDeadHero && targetModel.HP.IsRealDead) {
                    if (targetModel.AllBuffs.HasBuffType(E_BuffType.SaveMe)) {
                        targetModel.HP.Current = LFixed.one;
                    } else {
                        MakeDeadAction(mTarget);
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// buff_param 1 selects skill_style 2 and any other number selects 1. Only the first skill with
    /// that style is changed. int.Parse throws if buff_param is filled with non-numeric text.
    /// </summary>
    private void ExecuteAddPower() {
        if (DefenderInfo == null || DefenderInfo.Model == null || mBuffInfo == null) {
            return;
        }
        if(StringExt.Filled2(mBuffInfo.buff_param)) {
            int param = int.Parse(mBuffInfo.buff_param);
            int skillStyle = param == 1 ? 2 : 1;
            KSkillStatusInfo skillStatusInfo = DefenderInfo.Model.SkillStatusInfo;
            if (skillStatusInfo != null) {
                KSkillInfo[] skillsStyle = skillStatusInfo.mSkillInfos;
                for (int i = 0, imax = skillsStyle.Length; i < imax; ++i) {
                    KSkillInfo curSkillInfo = skillsStyle[i];
                    if (curSkillInfo.Record.skill_style == skillStyle) {
                        KSkillPowerInfo skillPowerInfo = curSkillInfo.Power;
                        if (skillPowerInfo != null) {
                            // BUFF类型为 绝对值
                            if (mValueType == (int)E_BuffNumberType.Normal) {
                                skillPowerInfo.AddCurrent(Fix.ToFix(mBuffValue));
                            } else {
                                // 百分比乘法
                                //  示例：1表示 1%
                                LFixed add = mBuffValue * LFixed._01 * LFixed._01;
                                skillPowerInfo.SetCurrent(skillPowerInfo.Current * (LFixed.one + add));
                            }
                        }
                        break;
                    }
                }
            }            
        }
    }

    /// <summary>
    /// Sends caster id, defender id and value on the battle notifier. The pooled holder is reset
    /// and returned immediately after the dispatch.
    /// </summary>
    private void SendBuffValueMsg(int value) {
        if (DefenderInfo != null && SkillInfo != null && SkillInfo.Parent != null) {
            ThreeValue three_value = KernalCache.Instance.PoolManager.KThreeValuePool.Get();
            three_value.a.L = SkillInfo.Parent.ID;    //施法者ID
            three_value.b.L = DefenderInfo.Model.ID; //受作用者ID
            three_value.c.L = value;                 //受作用血量数值
            KernalCache.Instance.BattleNotifier.DispatchCmd(E_CMD.Buff_ChangeValue, three_value);
            three_value.Reset();
            KernalCache.Instance.PoolManager.KThreeValuePool.Put(three_value);
        }
    }

    /// <summary>
    /// Adds a cure entry to the current scene's battle report. The suck-blood flag tells the report
    /// which heals came from life steal.
    /// </summary>
    private void CureInfoRecord(int cureValue, bool IsSuckBlood = false) {
        KGameScene scene = KGameScene.Current;
        if(scene != null && scene.mBattleReport != null && SkillInfo != null && DefenderInfo != null) {
            scene.mBattleReport.CureInfoReport(SkillInfo, DefenderInfo, cureValue, IsSuckBlood);
        }
    }

    /// <summary>
    /// When the caster holds IncreaseHighestDamage, the best instant value among those buffs
    /// replaces the whole formula. Otherwise the damage is ((base + x) × y × qRatio × rate + z)
    /// rounded. Example: base 100, x 20, y 1.5, qRatio 1, no crit, z 10 → 190. A crit with power
    /// 150 gives rate 1.5 → 280.
    /// </summary>
    private int CalDamage(int baseVal, ref bool isCritical) {
        if (SkillInfo == null || SkillInfo.Parent == null) {
            return baseVal;
        }

        KernalEntityModel parentGm = SkillInfo.Parent;
        // 如果有增加伤害上限的性状BUFF
        if (parentGm.AllBuffs.HasBuffType(E_BuffType.IncreaseHighestDamage)) {
            int dynamicHighestDamage = GetChangeDamageValue(parentGm, SkillInfo);
            if (mBuffInfo != null && mBuffInfo.hurt_add_power == 1) {
                PowerOnHurt(dynamicHighestDamage);
                PowerOnHit(dynamicHighestDamage);
            }
            return dynamicHighestDamage;
        }

        // (x + v) * a * b + c
        LFixed us = LFixed.zero;
        #region BUFF_RAND_CRITICLE
        // Each ADD_CRITICLE_RAND buff on the attacker that covers this skill adds its value to the
        // crit chance and uses up one of its charges.
        KernalEntityModel atkModel = SkillInfo.Entity.Model;
        if (atkModel != null) {
            List<KOpBuff> buffs = KernalCache.Instance.PoolManager.KOpBuffList_Pool.Get();
            atkModel.AllBuffs.GetBuffsByType(E_BuffType.ADD_CRITICLE_RAND, buffs);
            for (int i = 0, count = buffs.Count; i < count; ++i) {
                KOpBuff test = buffs[i];
                if (test.CheckImpactSkill(SkillInfo.SkillID) && test.CanAddCriticleRand() ) {
                    us += test.mBuffValue;
                }
            }
            KernalCache.Instance.PoolManager.KOpBuffList_Pool.Put(buffs);
        }
        #endregion

        //二、实际计算 目标剩余生命值，实际减血
        int damage = baseVal;
        LFixed x, y, z;
        LFixed qRatio = LFixed.one;

        int _skillId = SkillInfo.SkillID;
        parentGm.AllBuffs.CalABCD(out x, out y, out z, out qRatio, E_BuffType.OutDamage, true, _skillId, 0);
        LFixed rate = LFixed.one;
        // Crit is rolled only when the table's criticle is 1. The roll is compared to the crit
        // chance plus the bonus from the loop above, and a crit sets rate to CurrentPow / 100.
        if(mBuffInfo != null && mBuffInfo.criticle == 1) {
            KCriticleInfo cInfo = parentGm.CriticleInfo;
            if (cInfo != null) {
                XRandom rand = KernalCache.Instance.Random;
                if (rand.Range(1, 100) <= cInfo.CurrentRand + us) {
                    rate = cInfo.CurrentPow / 100;
                    isCritical = true;

                    SkillInfo.Entity.KNotifier.DispatchCmd(E_CMD.IS_CRITICLE);
                }
            }
        }

        int trueDamage = ((baseVal + x) * y * qRatio * rate + z).round;
        // Power hooks see the damage before level and rune ratios are applied.
        if(mBuffInfo != null && mBuffInfo.hurt_add_power == 1) {
            PowerOnHurt(trueDamage);
            PowerOnHit(trueDamage);
        }
        // Level and rune bonuses come from the card owner when the caster is a skill entity.
        if (parentGm.Entity.EntityType == E_KernalEntityType.SKILL && parentGm.Entity.ParentEntity != null && parentGm.Entity.ParentEntity.Lock() != null) {
            parentGm = parentGm.Entity.ParentEntity.Lock().Model;
        }
        if (parentGm != null) {
            LFixed rangeAdd = LFixed.zero;
            // Level ratios replace the damage by multiplication only when they are positive, so a
            // ratio of 0 leaves it untouched. The result is truncated to int.
            if (parentGm.LevelPorperty.mAtkIncRatio.L > 0) {
                trueDamage = (int)(trueDamage * parentGm.LevelPorperty.mAtkIncRatio);
            }
            if (mBuffInfo != null) {
                if (mBuffInfo.atk_type == (byte)E_SkillGroupTye.NORMAL) {
                    if (parentGm.LevelPorperty.mNormalAtkIncRatio.L > 0) {
                        trueDamage = (int)(trueDamage * parentGm.LevelPorperty.mNormalAtkIncRatio);
                    }
                } else if (mBuffInfo.atk_type == (byte)E_SkillGroupTye.SKILL) {
                    if (parentGm.LevelPorperty.mSkillAtkIncRatio.L > 0) {
                        trueDamage = (int)(trueDamage * parentGm.LevelPorperty.mSkillAtkIncRatio);
                    }
                }
            }
            // Rune bonuses add together and then apply once as (1 + sum). Example: normal 0.1 plus
            // general 0.05 on 190 → 1.15 × 190 = 218 after truncation.
            if (mBuffInfo != null) {
                if (mBuffInfo.atk_type == (byte)E_SkillGroupTye.NORMAL) {
                    if (parentGm.RuneInfo.RuneNormalAtkIncRatio.L > 0) {
                        rangeAdd += parentGm.RuneInfo.RuneNormalAtkIncRatio;
                    }
                } else if (mBuffInfo.atk_type == (byte)E_SkillGroupTye.SKILL) {
                    if (parentGm.RuneInfo.RuneSkillAtkIncRatio.L > 0) {
                        rangeAdd += parentGm.RuneInfo.RuneSkillAtkIncRatio;
                    }
                }
            }
            if (parentGm.RuneInfo.RuneAtkIncRatio.L > 0) {
                rangeAdd += parentGm.RuneInfo.RuneAtkIncRatio;
            }
            if (rangeAdd.L > 0) {
                trueDamage = (int)((LFixed.one + rangeAdd) * trueDamage);
            }
        }
        return trueDamage;
    }

    //获得承受伤害增加BUFF里 加成最高的一个数值
    private int GetChangeDamageValue(KernalEntityModel gm, KSkillInfo skillInfo) {
        int valueScript = 0;
        XFragmentList<KOpBuff> buffs = gm.AllBuffs.GetBuffByType(E_BuffType.IncreaseHighestDamage);
        for (int i = 0; i < buffs.Count; ++i) {
            KOpBuff buff = buffs[i];
            if (buff == null) {
                continue;
            }
            int buffId = buff.BuffId;
            int val = BuffInstantValueHelper.GetBuffTableInstantValue(buff.BuffId, gm.Entity, skillInfo);
            if (valueScript < val) {
                valueScript = val;
            }
        }
        return valueScript;
    }

    /// <summary>
    /// Writes the computed damage back to the caller, so ChangeValue reports the CalDamage result,
    /// before Hurt2's adjustments.
    /// </summary>
    private void Hurt(ref int value) {
        bool isCritical = false;
        value = CalDamage(value, ref isCritical);
        Hurt2(value, isCritical);
    }

    /// <summary>
    /// For each DifferenceSkillHurt buff on the target, damage drops by its instant_value percent
    /// when the attacker is farther away than buff_param. Example: 200 with 30% → 140. Several
    /// buffs compound. A skill entity attacker is measured from its parent.
    /// </summary>
    private void CalculateTalentsDamage(ref int value) {
        if (SkillInfo == null) {
            return;
        }

        KernalEntity attackEntity = SkillInfo.Entity;
        if (attackEntity == null) {
            return;
        }

        KernalEntityModel mTargetModel = mTarget.Model;
        if (mTargetModel == null) {
            return;
        }

        if (attackEntity.EntityType == E_KernalEntityType.SKILL) {
            attackEntity = attackEntity.GetParentEntity();
        }

        Vec3 skillCenter = attackEntity.Transform.position;
        Vec3 targetPosition = mTarget.Transform.position;

        LFixed distance = Vec3.Distance(targetPosition,skillCenter);
        KBuffData allBuffs = mTargetModel.AllBuffs;
        if (allBuffs.HasBuffType(E_BuffType.DifferenceSkillHurt)) {
            XFragmentList<KOpBuff> buffs = allBuffs.GetBuffByType(E_BuffType.DifferenceSkillHurt);
            if (buffs != null) {
                for (int i = 0; i < buffs.Count; i++) {
                    KOpBuff buff = buffs[i];
                    if (buff != null) {
                        int buffId = buff.BuffId;
                        TBL.X_Buff.Data.Values values;
                        TBL.X_Buff.Data.map.TryGetValue(buffId, out values);
                        if (values == null) {
                            continue;
                        }
                        LFixed param = LFixed.Parse(values.buff_param);
                        int percent = values.instant_value;
                        if (distance > param) {
                            value = (int)(value - value*percent/LFixed._100);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies every modifier in a fixed order: attacker and defender talent and rune ratios, skill
    /// amp buffs, the target's hurt pool and flat additions, distance talents, shield handling,
    /// suck-blood and self-hurt ratios. It then subtracts HP and sends damage events. Without a
    /// table row nothing happens.
    /// </summary>
    private void Hurt2(int value, bool isCritical) {
        KernalEntityModel targetModel = mTarget.Model;
        KSkillInfo skillInfo = SkillInfo;
        KernalEntity attackEntity=null;
        if (skillInfo != null) {
            attackEntity = skillInfo.Entity;
        }

        if (mBuffInfo == null) {
            return;
        }

        //减伤和增伤
        if (mBuffInfo.atk_type == (int)E_SkillGroupTye.NORMAL && attackEntity != null && attackEntity.Model != null
            && attackEntity.Model.AllTalents != null) {
            // Normal attacks gain (1 + talent), e.g. talent 0.2 turns 100 into 120.
            LFixed atkAddNormalTalents = attackEntity.Model.AllTalents.GetValue(TDConstantData.NORMAL_ATK_ADD_TALENT_ID);
            atkAddNormalTalents.L += LFixed.one.L;
            value = (value * atkAddNormalTalents).round;
        }

        // Skill damage is cut by the target's skill reduction talent. Normal damage is cut by the
        // normal reduction talent minus any rune reduction. Both are rounded.
        if (targetModel.AllTalents != null) {
            if (mBuffInfo.atk_type == (int)E_SkillGroupTye.SKILL) {
                LFixed targetReduceSkill = LFixed.one - targetModel.AllTalents.GetValue((int)E_Talent.BoDamageDecreaseRatioBySkill);
                value = (value * targetReduceSkill).round;
            }
            
            if (mBuffInfo.atk_type == (int)E_SkillGroupTye.NORMAL) {
                LFixed normalAttackReduceValue = LFixed.one - targetModel.AllTalents.GetValue((int)E_Talent.BoDamageDecreaseRatioByNormalAttact);
                if (targetModel.RuneInfo != null) {
                    if (targetModel.RuneInfo.RuneReduceNormalAtkInRatio.L > 0) {
                        normalAttackReduceValue -= targetModel.RuneInfo.RuneReduceNormalAtkInRatio;
                    }
                }
                value = (value * normalAttackReduceValue).round;
            }
            if (mBuffInfo.atk_type == (int)E_SkillGroupTye.SKILL) {
                if (targetModel.RuneInfo != null) {
                    if (targetModel.RuneInfo.RuneReduceSkillAtkInRatio.L > 0) {
                        LFixed skillReduce = LFixed.one - targetModel.RuneInfo.RuneReduceSkillAtkInRatio;
                        value = (value * skillReduce).round;
                    }
                }

                if (skillInfo != null) {
                    KernalEntityModel realAttackModel = skillInfo.Parent;
                    if (realAttackModel.Entity.EntityType == E_KernalEntityType.SKILL) {
                        realAttackModel = skillInfo.Parent.Entity.ParentEntity.Lock().Model;
                    }

                    if (realAttackModel.AllTalents != null && realAttackModel.AllTalents.HasTalentType((int)E_Talent.AtkAddInSkill)) {
                        LFixed addInSkill = LFixed.one + realAttackModel.AllTalents.GetValue((int)E_Talent.AtkAddInSkill);
                        value = (value * addInSkill).round;
                    }
                }
            }
            //如果是普通攻击 并且对方英雄血量小于一定程度 则伤害会增加
            if (mBuffInfo.atk_type == (int)E_SkillGroupTye.NORMAL && attackEntity != null && attackEntity.Model != null
            && attackEntity.Model.AllTalents != null) {
                // Only the first talent entry is used. It applies when the target's current HP is
                // below Param percent of BaseMaxHp. Example: Param 30 with 1000 max → below 300
                // HP, damage × (1 + LValue).
                List<KTalentInfo> infos = attackEntity.Model.AllTalents.TryGetList((int)E_Talent.ADDATKINNORMALWHENSKILKHP);
                if (infos != null) {
                    KTalentInfo info = infos[0];
                    if (targetModel.HP.Current < (info.Param/LFixed._100*targetModel.HP.BaseMaxHp)) {
                        value = (value* (info.LValue+LFixed.one)).round;
                    }
                }
            }
        }

        //伤害提升
        if (skillInfo != null && skillInfo.Entity != null) {
            KernalEntityModel atModel = skillInfo.Entity.Model;
            if (atModel != null) {
                LFixed addValue = LFixed.zero;
                // SkillAmpDamage values on the attacker add up as percents. Each counted buff uses
                // up a charge. Example: 20 + 10 → damage × 1.3.
                List<KOpBuff> buffs = KernalCache.Instance.PoolManager.KOpBuffList_Pool.Get();
                atModel.AllBuffs.GetBuffsByType(E_BuffType.SkillAmpDamage, buffs);
                for (int i = 0, imax = buffs.Count; i < imax; ++i) {
                    KOpBuff ti = buffs[i];
                    if (ti.CheckImpactSkill(skillInfo.SkillID) && ti.CanAmpDamage()) {
                        addValue += ti.mBuffValue;
                    }
                }
                KernalCache.Instance.PoolManager.KOpBuffList_Pool.Put(buffs);
                if (addValue != 0) {
                    LFixed skillHurt = Fix.ToFix(value);
                    skillHurt *= (1 + addValue / Fix.ToFix(100));
                    value = skillHurt.round;
                }
            }
            // Records the attack against the card owner when the attacker is a skill entity,
            // otherwise against the skill's parent.
            if (targetModel.OffensiveData != null) {
                if (skillInfo.Entity.EntityType == E_KernalEntityType.SKILL) {
                    KernalEntity cardOwner = skillInfo.Entity.ParentEntity.Lock();
                    targetModel.OffensiveData.Attack(cardOwner.Model.ID);
                } else {
                    targetModel.OffensiveData.Attack(skillInfo.Parent.ID);
                }
            }
        }

        // For non-shield targets, the hurt pool and the flat extras are applied here. ExtraHurt's
        // sum is added directly as a value. A result of 0 or less stops the method before any HP
        // change or event.
        if (skillInfo != null && mTarget.EntityType != E_KernalEntityType.SHIELD) {
            value = targetModel.AllBuffs.CalculateHurtValue(value, skillInfo.SkillID,this);    //受击伤害池
            AddSpecificSkillHurt(ref value);         // 特定技能伤害加成
            value = (int)(value + ExtraCurrentHpPercentHurt());   //根据当前生命值降低目标生命值
            value = (int)(value + ExtraMaxHpPercentHurt());   //根据最大生命值降低目标生命值
            value = (int)(value + ExtraHurt());      // 承受伤害增加(百分比)
            if (value <= 0) {
                return;
            }
        }
        CalculateTalentsDamage(ref value);

        // 伤害传递到盾牌
        if (skillInfo != null && skillInfo.Parent.ID != DefenderInfo.Model.ID && mTarget.EntityType == E_KernalEntityType.SHIELD) {
            KernalEntity shieldOwner = mTarget.GetParentEntity();
            
            value = targetModel.AllBuffs.CalculateHurtValue(value, skillInfo.SkillID,this);
            if (shieldOwner != null) {
                ShieldCardAddHP(value, mTarget, shieldOwner.Model);              // 盾牌被打加血
            }
            mTarget.BearDamage(value, skillInfo.Entity);
        }
        // 统计军神头盔积累的伤害
        if (mBuffInfo != null && skillInfo != null) {
            KernalEntity atkEntity = skillInfo.Entity;
            if (atkEntity.EntityType == E_KernalEntityType.SKILL) {
                atkEntity = skillInfo.Parent.Entity.ParentEntity.Lock();
            }
            // Normal attacks send commands "20" and "17" to the attacker, which is resolved to the
            // card owner for skill entities.
            if (atkEntity != null && atkEntity.KNotifier != null && mBuffInfo.atk_type == (int)E_SkillGroupTye.NORMAL) {
                atkEntity.KNotifier.DispatchCmd("20", mTarget);
                atkEntity.KNotifier.DispatchCmd("17", mTarget);
            }
        }

        // 技能造成了伤害，触发的事件
        if (DefenderInfo != null) {
            switch (DefenderInfo.EntityType) {
            case E_KernalEntityType.BASTION:
                if (DefenderInfo.KBastionHit != null) {
                    DefenderInfo.KBastionHit.ExecuteHurt();   //造成伤害
                }
                KGameScene scene = KGameScene.Current;
                if (scene != null) {
                    KBattleReport report = scene.mBattleReport;
                    if(report != null && DefenderInfo.EntityType == E_KernalEntityType.BASTION) {
                        report.BastionHurt(DefenderInfo.Model.TeamID, skillInfo.Parent.Entity, value);
                    }
                }              
                break;
            }
        }
        // Multiplier handed to HP.Substract, built from one plus the caster's talent for this
        // BuffId, plus any positive rune shield ratio.
        LFixed mainFinalShield = LFixed.one; //最终作用伤血倍率
        if (skillInfo != null && skillInfo.Parent.AllTalents != null) {
            mainFinalShield = LFixed.one + SkillInfo.Parent.AllTalents.GetValue((int)E_Talent.AbReviceToShieldByHeroAndBuffType, BuffId); // 天赋
        }
        //符文相关 -- 增加护盾值积累
        if (skillInfo != null && skillInfo.Parent.RuneInfo != null) {
            if (skillInfo.Parent.RuneInfo.RuneShieldInRatio.L > 0) {
                mainFinalShield += skillInfo.Parent.RuneInfo.RuneShieldInRatio;
            }
        }
        // Both ratios are in ten-thousandths. AddSuckBlood 500 → damage × 0.95, and ADD_SELF_HURT
        // 500 on the target → × 1.05.
        if (skillInfo != null && skillInfo.Parent.AllBuffs.HasBuffType(E_BuffType.AddSuckBlood)) {
            LFixed buffPercent = skillInfo.Parent.AllBuffs.GetValueByType(E_BuffType.AddSuckBlood);
            value = (int)(value*(LFixed.one - buffPercent/LFixed._10000));
        }
        if (targetModel != null && targetModel.AllBuffs.HasBuffType(E_BuffType.ADD_SELF_HURT)) {
            LFixed addPercent = targetModel.AllBuffs.GetValueByType(E_BuffType.ADD_SELF_HURT);
            value = (int)(value*(LFixed.one+addPercent/LFixed._10000));
        }
        // Substract returns the damage actually taken. Events, life steal, display and reports all
        // use that figure instead of value.
        int sustainDamage = targetModel.HP.Substract(value, mainFinalShield);    //实际受到伤血
        EventHeroHurtData otherHeroSufferHurt = KernalCache.Instance.HeroDataMsgPool.Get();
        otherHeroSufferHurt.entity = mTarget;
        otherHeroSufferHurt.value = Fix.ToFix(sustainDamage);
        KernalCache.Instance.BattleNotifier.DispatchCmd(E_CMD.OTHER_HERO_SUFFER_HURT, otherHeroSufferHurt);
        KernalCache.Instance.HeroDataMsgPool.Put(otherHeroSufferHurt);
        //吸血
        Suck(sustainDamage);

        int casterId = 0;
        if (skillInfo != null && skillInfo.Parent != null) {
            if (skillInfo.Parent.Entity.EntityType == E_KernalEntityType.SKILL) {
                casterId = skillInfo.Parent.Entity.GetParentEntity().Model.ID;
            } else {
                casterId = skillInfo.CasterID;
            }
        }
        mTarget.KDisplay.ShowBattleDamage(casterId, -sustainDamage, isCritical);
        
        ReportHeroHurt(sustainDamage);    //战报统计
        
        if (skillInfo != null && skillInfo.Parent != null) {
            skillInfo.Parent.Entity.KNotifier.DispatchCmd("HURT", mTarget);
        }
        //接收伤血回调
        if (mTarget != null) {
            mTarget.KNotifier.DispatchCmd("DEMAGE", mTarget);
        }

        //收到伤害更新
        if (mTarget.KNotifier != null && EffectType == E_EffectType.BT_DeBuff) {
            KPropertyValue adder = KernalCache.Instance.PoolManager.PropertyValue_Pool.Get();
            adder.SetBaseValue(Fix.ToFix(sustainDamage));
            mTarget.KNotifier.DispatchCmd(E_CMD.GET_HURT_ADD_UP, adder);
            adder.ResetValue();
            KernalCache.Instance.PoolManager.PropertyValue_Pool.Put(adder);
        }

        // Only marks the target dead. ChangeValue decides between SaveMe and the dead action
        // afterwards.
        if (targetModel.HP.Current <= 0) {
            TargetDead = true;
            PowerOnKill();
        }
    }

    /// <summary>
    /// Damage is value percent of base total HP, rounded up. Example: 5 with 3000 → 150. Crit,
    /// talent, rune and amp modifiers are skipped, and so is life steal. This path dereferences
    /// SkillInfo and the target's OffensiveData.
    /// </summary>
    private void Hurt3(int value) {
        // 破防用最大生命值来做百分比 且不受暴击影响
        KernalEntityModel targetModel = mTarget.Model;
        KSkillInfo skillInfo = SkillInfo;

        int atkValue = (value*targetModel.HP.GetBaseTotal()/LFixed._100).ceil;
        if (mBuffInfo != null && mBuffInfo.hurt_add_power == 1) {
            PowerOnHurt(atkValue);
            PowerOnHit(atkValue);
        }
        if (skillInfo.Entity != null) {
            if (skillInfo.Entity.EntityType == E_KernalEntityType.SKILL) {
                KernalEntityModel ce = skillInfo.Entity.ParentEntity.Lock().Model;
                targetModel.OffensiveData.Attack(ce.ID);
            } else {
                targetModel.OffensiveData.Attack(skillInfo.Parent.ID);
            }
        }
        // 伤害传递到盾牌
        if (SkillInfo.Parent.ID != DefenderInfo.Model.ID && mTarget.EntityType == E_KernalEntityType.SHIELD) {
            KernalEntity shieldOwner = mTarget.GetParentEntity();
            if (shieldOwner != null) {
                ShieldCardAddHP(atkValue, mTarget, shieldOwner.Model);    // 盾牌被打加血
            }
            mTarget.BearDamage(atkValue, SkillInfo.Entity);
        }
        // 统计军神头盔积累的伤害
        if (mBuffInfo != null && SkillInfo != null) {
            KernalEntity atkEntity = skillInfo.Entity;
            if (atkEntity.EntityType == E_KernalEntityType.SKILL) {
                atkEntity = skillInfo.Parent.Entity.ParentEntity.Lock();
            }
            if (atkEntity != null && mBuffInfo.atk_type == (int)E_SkillGroupTye.NORMAL) {
                atkEntity.KNotifier.DispatchCmd("20", mTarget);
                atkEntity.KNotifier.DispatchCmd("17", mTarget);
            }
        }

        LFixed mainFinalShield = LFixed.one; //最终作用伤血倍率
        // 增加护盾
        if (skillInfo != null && skillInfo.Parent.AllTalents != null) {
            mainFinalShield = LFixed.one + SkillInfo.Parent.AllTalents.GetValue((int)E_Talent.AbReviceToShieldByHeroAndBuffType, BuffId); // 天赋
        }
        //符文相关 -- 增加护盾值积累
        if (skillInfo != null && skillInfo.Parent.RuneInfo != null) {
            if (skillInfo.Parent.RuneInfo.RuneShieldInRatio.L > 0) {
                mainFinalShield += skillInfo.Parent.RuneInfo.RuneShieldInRatio;
            }
        }
        int sustainDamage = targetModel.HP.Substract(atkValue, mainFinalShield);
        int casterId = 0;
        if (SkillInfo != null && SkillInfo.Parent != null) {
            if (SkillInfo.Parent.Entity.EntityType == E_KernalEntityType.SKILL) {
                casterId = SkillInfo.Parent.Entity.GetParentEntity().Model.ID;
            } else {
                casterId = SkillInfo.CasterID;
            }
        }
        mTarget.KDisplay.ShowBattleDamage(casterId, -sustainDamage, false);   
        EventHeroHurtData otherHeroSufferHurt = KernalCache.Instance.HeroDataMsgPool.Get();
        otherHeroSufferHurt.entity = mTarget;
        otherHeroSufferHurt.value = Fix.ToFix(sustainDamage);
        KernalCache.Instance.BattleNotifier.DispatchCmd(E_CMD.OTHER_HERO_SUFFER_HURT, otherHeroSufferHurt);
        KernalCache.Instance.HeroDataMsgPool.Put(otherHeroSufferHurt);

        //战报统计
        ReportHeroHurt(sustainDamage);            
        if (targetModel.HP.Current <= 0) {
            TargetDead = true;
            PowerOnKill();
        }
    }

    /// <summary>
    /// Hits on an invincible target are left out of the battle report.
    /// </summary>
    private void ReportHeroHurt(int value) {
        KEntityStateInfo entityStateInfo = mTarget.Model.EntityStateInfo;
        if (entityStateInfo != null && entityStateInfo.Invincible) {
            return;
        }
        KGameScene scene = KGameScene.Current;
        if(scene != null && scene.mBattleReport != null) {
            scene.mBattleReport.HurtInfoReport(SkillInfo, DefenderInfo, value);
        }
    }

    /// <summary>
    /// Returns the id of the caster, or of its parent when the caster is a skill entity. It returns
    /// 0 without skill info.
    /// </summary>
    public int GetAttackId() {
        int casterId = 0;
        if (SkillInfo != null && SkillInfo.Parent != null) {
            if (SkillInfo.Parent.Entity.EntityType == E_KernalEntityType.SKILL) {
                casterId = SkillInfo.Parent.Entity.GetParentEntity().Model.ID;
            } else {
                casterId = SkillInfo.CasterID;
            }
        }
        return casterId;
    }

    /// <summary>
    /// Credits healing to the caster's first power entry, when one exists.
    /// </summary>
    private void PowerOnCure(int trueValue) {
        if (SkillInfo != null && SkillInfo.Parent != null) {
            KernalEntityModel casterModel = SkillInfo.Parent;
            if(casterModel.SkillStatusInfo != null && casterModel.SkillStatusInfo.mPowerList.Count > 0) {
                casterModel.SkillStatusInfo.mPowerList[0].OnCure(casterModel, SkillInfo.SkillID, trueValue);
            }
        }
    }

    /// <summary>
    /// Credits damage only when a hero defender is hit by a different unit. The credit goes to the
    /// real caster's first power entry, resolved through the card owner for skill entities.
    /// </summary>
    private void PowerOnHurt(int trueValue) {
        if (SkillInfo != null && SkillInfo.Parent != null) {
            KernalEntityModel skillOwnerGm = SkillInfo.Parent;
            KernalEntityModel realCastGm;
            if (skillOwnerGm.Entity.EntityType == E_KernalEntityType.SKILL) {
                realCastGm = skillOwnerGm.Entity.ParentEntity.Lock().Model;
            } else {
                realCastGm = skillOwnerGm;
            }
            if (realCastGm.SkillStatusInfo != null && realCastGm.SkillStatusInfo.mPowerList.Count > 0 && realCastGm.ID != DefenderInfo.Model.ID && DefenderInfo.EntityType == E_KernalEntityType.HERO) {
                realCastGm.SkillStatusInfo.mPowerList[0].OnHurt(skillOwnerGm, SkillInfo.SkillID, trueValue);
            }
        }
    }

    /// <summary>
    /// Power gained from being hit is capped at the defender's current HP. Example: 500 damage
    /// against 120 HP credits 120.
    /// </summary>
    private void PowerOnHit(int trueValue) {
        if (DefenderInfo != null) {
            KernalEntityModel defenderModel = DefenderInfo.Model;
            if(defenderModel.SkillStatusInfo != null && defenderModel.SkillStatusInfo.mPowerList.Count > 0 && SkillInfo != null && SkillInfo.Parent.ID != DefenderInfo.Model.ID) {
                LFixed finalHP = defenderModel.HP.Current;
                if(trueValue > finalHP) {
                    trueValue = (int)finalHP;
                }
                KernalEntity e = SkillInfo.Entity;
                defenderModel.SkillStatusInfo.mPowerList[0].OnHit(e.Model, SkillInfo.SkillID, trueValue);
            }
        }
    }

    private void PowerOnKill() {
    }

    //根据对象百分比减血
    private LFixed ExtraMaxHpPercentHurt() {
        if (SkillInfo != null && mTarget != null && mTarget.Model != null) {
            XFragmentList<KOpBuff> buffs = mTarget.Model.AllBuffs.GetBuffByType(E_BuffType.EXTRA_MAX_HP_PERCENT_HURT);
            var splitM = KernalCache.Instance.SplitManager;
            if (buffs != null && buffs.Count > 0) {
                int perVal = 0;
                for (int i = 0; i < buffs.Count; ++i) {
                    KOpBuff oInfo = buffs[i];

                    if (oInfo == null) {
                        continue;
                    }

                    if (oInfo != null && oInfo.mBuffInfo != null) {
                        if (StringExt.Filled(oInfo.mBuffInfo.buff_param)) {
                            List<int> impactSkills = splitM.GetListInt(oInfo.mBuffInfo.buff_param, ',');
                            if (impactSkills.Contains(SkillInfo.SkillID)) {
                                perVal = (int)(perVal + oInfo.mBuffValue);
                            }
                        } else {
                            perVal = (int)(perVal + oInfo.mBuffValue);
                        }
                    }
                }
                if (perVal > 0) {
                    return mTarget.Model.HP.GetBaseTotal()*perVal/LFixed._100;
                }
            }
        }
        return LFixed.zero;
    }

    /// <summary>
    /// Sums the stacked values of the caster's IncreaseOutDamage buffs that cover this skill. Each
    /// counted buff uses up a charge. The sum is returned only when positive.
    /// </summary>
    private LFixed ExtraHurt() {
        if (SkillInfo != null && SkillInfo.Parent != null) {
            XFragmentList<KOpBuff> buffs = SkillInfo.Parent.AllBuffs.GetBuffByType(E_BuffType.IncreaseOutDamage);
            var splitM = KernalCache.Instance.SplitManager;
            if (buffs != null && buffs.Count > 0) {
                LFixed totalPercent = LFixed.zero;
                for (int i = 0; i < buffs.Count; i++) {
                    KOpBuff buff = buffs[i];
                    if (buff == null) {
                        continue;
                    }
                    if (buff != null && buff.mBuffInfo != null && buff.CheckImpactSkill(SkillInfo.SkillID) && buff.CanAmpDamage()) {
                        totalPercent += buff.mBuffValue;
                    }
                }
                if (totalPercent > 0) {
                    return totalPercent;
                }
            }
        }
        return LFixed.zero;
    }
    //根据对象当前生命值百分比减血
    private LFixed ExtraCurrentHpPercentHurt() {
        if (SkillInfo != null && mTarget != null && mTarget.Model != null) {
            XFragmentList<KOpBuff> buffs = mTarget.Model.AllBuffs.GetBuffByType(E_BuffType.EXTRA_CURRENT_HP_PERCENT_HURT);
            var splitM = KernalCache.Instance.SplitManager;
            if (buffs != null && buffs.Count > 0) {
                LFixed perVal = LFixed.zero;
                for (int i = 0; i < buffs.Count; ++i) {
                    KOpBuff oInfo = buffs[i];

                    if (oInfo == null) {
                        continue;
                    }
                    KOpBuff iz = oInfo;
                    if (iz != null && iz.mBuffInfo != null) {
                        if (StringExt.Filled(iz.mBuffInfo.buff_param)) {
                            List<int> impactSkills = splitM.GetListInt(iz.mBuffInfo.buff_param, ',');
                            if (impactSkills.Contains(SkillInfo.SkillID)) {
                                perVal += oInfo.mBuffValue/LFixed._100;
                            }
                        } else {
                            perVal += oInfo.mBuffValue/LFixed._100;
                        }
                    }
                }
                if (perVal > LFixed.zero) {
                    // 取当前生命值
                    return mTarget.Model.HP.Current*perVal;
                }
            }
        }
        return LFixed.zero;
    }

    // 追加特定技能的伤害比例
    private void AddSpecificSkillHurt(ref int val) {
        if (SkillInfo != null && DefenderInfo != null && mTarget != null) {
            KernalEntityModel targetModel = DefenderInfo.Model;
            if (targetModel != null) {
                KStringSplitManager splitM = KernalCache.Instance.SplitManager;
                XFragmentList<KOpBuff> buffs = targetModel.AllBuffs.GetBuffByType(E_BuffType.SkillAmpDamageValueByCaster);
                if (buffs != null && buffs.Count > 0) {
                    for (int i = 0; i < buffs.Count; i++) {
                        KOpBuff buff = buffs[i];
                        if (buff == null || buff.mBuffInfo == null) {
                            continue;
                        }
                        List<int> impactSkills = splitM.GetListInt(buff.mBuffInfo.buff_param, ',');
                        if(impactSkills != null && impactSkills.Count > 0) {
                            if (!impactSkills.Contains(SkillInfo.SkillID)) {
                                continue;
                            }
                        }
                        impactSkills = splitM.GetListInt(buff.mBuffInfo.impact_skills, ',');
                        if(impactSkills != null && impactSkills.Count > 0) {
                            if (!impactSkills.Contains(mBuffInfo.atk_type)) {
                                continue;        //impact_skill BUFF攻击方式限制
                            }
                        }
                        //针对队友施加的伤害
                        if (buff.mBuffInfo.apply_type == (int)E_AmpDamageType.Teammate) {
                            KernalEntity buffCastEntity = buff.SkillInfo.Entity;
                            if (buffCastEntity.EntityType == E_KernalEntityType.SKILL) {
                                KernalEntity buffCardOwner = buffCastEntity.GetParentEntity();
                                if (buffCardOwner != null) {
                                    buffCastEntity = buffCardOwner;
                                }
                            }
                            KernalEntity curSkillEntity = SkillInfo.Entity;
                            if (curSkillEntity.EntityType == E_KernalEntityType.SKILL) {
                                KernalEntity curSkillEntityCardOwner = curSkillEntity.GetParentEntity();
                                if (curSkillEntityCardOwner != null) {
                                    curSkillEntity = curSkillEntityCardOwner;
                                }
                            }
                            if (curSkillEntity != buffCastEntity) {
                                continue;
                            }
                        }

                        LFixed per = LFixed.one + buff.mBuffValue/LFixed._100;
                        LFixed value = val*per;
                        val = value.round;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Skipped when the owner is dead or at full HP. The damage is capped at the shield's own base
    /// total before being turned into a heal through the first card's effect. The heal goes
    /// straight into the owner's HP rather than through OnCure.
    /// </summary>
    private void ShieldCardAddHP(int value, KernalEntity shieldEntity, KernalEntityModel shieldOwerModel) {
        if (shieldEntity == null) {
            return;
        }

        if (shieldOwerModel == null) {
            return;
        }

        //盾牌持有者处于死亡状态  不进行被打加血
        if (shieldOwerModel.ResurgenceInfo.IsDead) {
            return;
        }
        if (shieldOwerModel.HP.IsFull) {
            return;
        }
        if (shieldEntity.CardIds != null && shieldEntity.CardIds.Count > 0) {
            int effectID = shieldEntity.CardIds[0];
            LFixed validMaxVal = Fix.ToFix(value); //受到伤害不能超过盾牌自己的血量
            if (validMaxVal > shieldEntity.Model.HP.GetBaseTotal()) {
                validMaxVal = shieldEntity.Model.HP.GetBaseTotal();
            }
            if (shieldOwerModel.CardInfo.CheckHasCardByEffectID(effectID)) {
                LFixed cardValue = KCache.CardUtil.GetCardValue(effectID, shieldOwerModel.Entity, validMaxVal);
                
                if (shieldOwerModel.AllTalents.HasTalentType((int)E_Talent.PlusBeCuredRatio)) {
                    LFixed curePercent = 1 + shieldOwerModel.AllTalents.GetValue((int)E_Talent.PlusBeCuredRatio);
                    cardValue *= curePercent;
                }

                int casterId = GetAttackId();
                shieldOwerModel.HP.Current += cardValue;
                shieldOwerModel.Entity.KDisplay.ShowBattleAddHP((int)cardValue, casterId);
                CureInfoRecord((int)cardValue);
            }
        }
    }

    /// <summary>
    /// Life steal applies only to damage on heroes, skill entities and summons, and only while the
    /// caster is alive. A SetSuckBlood buff overwrites this buff's SuckRatio. Example: 200 damage,
    /// SuckRatio 10, rune 0.05 → 0.15 × 200 = 30 healed.
    /// </summary>
    private void Suck(int value) {
        if (SkillInfo == null || SkillInfo.Parent == null) {
            return;
        }
        if (mTarget.EntityType != E_KernalEntityType.HERO && mTarget.EntityType != E_KernalEntityType.SKILL && mTarget.EntityType != E_KernalEntityType.SUMMON) { //BOSS进度条禁止回血
            return;
        }
        KernalEntityModel parentModel = SkillInfo.Parent;
        if (parentModel == null) {
            return;
        }
        if (parentModel.ResurgenceInfo != null && parentModel.ResurgenceInfo.IsDead) {
            return;
        }
        LFixed suckByRunes = LFixed.zero;
        if(mBuffInfo != null && parentModel.RuneInfo != null) {
            // atk_type is a single value, so at most one of the normal or skill rune ratios is
            // picked.
            if(mBuffInfo.atk_type == (byte)E_SkillGroupTye.NORMAL) {
                if(parentModel.RuneInfo.RuneADDNmlSuckInRatio.L > 0) {
                    suckByRunes = parentModel.RuneInfo.RuneADDNmlSuckInRatio;
                }
            }
            if(mBuffInfo.atk_type == (byte)E_SkillGroupTye.SKILL) {
                if(parentModel.RuneInfo.RuneADDSkillSuckInRatio.L > 0) {
                    suckByRunes = parentModel.RuneInfo.RuneADDSkillSuckInRatio;
                }
            }
        }
        if (parentModel.AllBuffs.HasBuffType(E_BuffType.SetSuckBlood)) {
            SuckRatio = parentModel.AllBuffs.GetValueByType(E_BuffType.SetSuckBlood);
        }
        LFixed sucker = suckByRunes + CalSuckRatio()/LFixed._100;
        LFixed totalSuck = Fix.ToFix((value*sucker).round);
        OnCure(parentModel, totalSuck, true);
    }
    //根据天赋吸血加成
    private LFixed CalSuckRatio() {
        //改善公式 (x + v) * a * b + c
        LFixed x = SuckRatio;
        KTalentList t = SkillInfo.Parent.AllTalents;
        KPropertyValue pr = null;
        if (t != null) {
            if (mBuffInfo.atk_type == (int)E_SkillGroupTye.NORMAL) {
                pr = t.GetPropertyValueByType((int)E_Talent.PlusSuckBloodByNormalAttactProperty, 0, pr);
            }
            pr = t.GetPropertyValueByType((int)E_Talent.PlusSuckBloodByBuffID, BuffId, pr);
            pr.SetBaseValue(x);
            x = pr.Result;
            KPropertyValue.Release(ref pr);
        }
        return x;
    }

    /// <summary>
    /// Zero or negative amounts are ignored. The amount goes through received-cure talents and
    /// buffs, UpdateReceiveHealValue reductions, a forbid-heal zeroing and a floor at 0. Skill
    /// heals are also scaled by rune and talent ratios. It then clamps at base total HP and reports
    /// any overflow.
    /// </summary>
    private void OnCure(KernalEntityModel targetModel, LFixed value, bool IsSuckBlood = false) {
        if (value.L <= 0) {
            return;
        }
        KPropertyValue pr = targetModel.AllTalents.GetPropertyValueByType((int)E_Talent.PlusBeCuredRatio);
        pr = targetModel.AllBuffs.GetPropertyValueByTypeAndSkillID(E_BuffType.BeCuredValueRatio, BuffId, pr, false);
        if(targetModel.AllBuffs.HasBuffType(E_BuffType.UpdateReceiveHealValue)) {
            int buffValue = (targetModel.AllBuffs.GetValueByType(E_BuffType.UpdateReceiveHealValue)/LFixed._100).round;
            pr.MinusAdditiveValue(buffValue, 2);
        }
        pr.SetBaseValue(value);
        LFixed savedHP = pr.Result;
        KPropertyValue.Release(ref pr);
        if (targetModel.AllBuffs.HasBuffType(E_BuffType.ForbidReceiveHealValue)) {
            savedHP = savedHP*LFixed.zero;
        }
        if (savedHP.L <= 0) {
            savedHP = LFixed.zero;
        }

        if (mBuffInfo != null && mBuffInfo.atk_type == (int)E_SkillGroupTye.SKILL) {
            if (targetModel.RuneInfo != null) {
                if (targetModel.RuneInfo.RuneReduceSkillAtkInRatio.L > 0) {
                    LFixed skillReduce = LFixed.one - targetModel.RuneInfo.RuneReduceSkillAtkInRatio;
                    savedHP *= skillReduce;
                }
            }

            if (SkillInfo != null) {
                KernalEntityModel realAttackModel = SkillInfo.Parent;
                if (realAttackModel.Entity.EntityType == E_KernalEntityType.SKILL) {
                    realAttackModel = SkillInfo.Parent.Entity.ParentEntity.Lock().Model;
                }

                if (realAttackModel.AllTalents != null && realAttackModel.AllTalents.HasTalentType((int)E_Talent.AtkAddInSkill)) {
                    LFixed addInSkill = LFixed.one + realAttackModel.AllTalents.GetValue((int)E_Talent.AtkAddInSkill);
                    savedHP *= addInSkill;
                }
            }
        }

        // At full HP the whole amount counts as overflow, and nothing is shown or recorded.
        // Otherwise the excess is split off. Example: max 1000, current 900, heal 150 → 100
        // applied and 50 reported as overflow.
        if (targetModel.HP.IsFull) {
            overCure = savedHP;
            targetModel.Entity.KNotifier.DispatchCmdFixed(E_CMD.OVER_CURE, overCure);
        } else {
            LFixed targetMaxHp = targetModel.HP.GetBaseTotal();
            if (targetModel.HP.Current + savedHP < targetMaxHp) {
                targetModel.HP.Current += savedHP;
            } else {
                overCure = savedHP - (targetMaxHp - targetModel.HP.Current);
                targetModel.Entity.KNotifier.DispatchCmdFixed(E_CMD.OVER_CURE, overCure);
                savedHP = targetMaxHp - targetModel.HP.Current;
                targetModel.HP.Current = targetMaxHp;
            }
            int casterId = GetAttackId();
            targetModel.Entity.KDisplay.ShowBattleAddHP((int)savedHP, casterId);
            CureInfoRecord((int)savedHP, IsSuckBlood);
            // Life-steal heals are recorded in the battle report but are not counted as heals in
            // the target's cure info.
            if (!IsSuckBlood) {
                OnEntityCureInfo(targetModel);
            }
        }
    }

    // 治疗战报统计
    private void OnEntityCureInfo(KernalEntityModel curModel) {
        if (SkillInfo != null && SkillInfo.Parent != null) {
            KernalEntityModel fromEntity = SkillInfo.Parent;
            KCureInfo cureInfo = curModel.CureInfo;
            if (cureInfo != null && fromEntity != null && fromEntity.ID != curModel.ID) {
                if(fromEntity.Entity.EntityType == E_KernalEntityType.HERO) {
                    cureInfo.Cure(fromEntity.Entity);
                } else if (fromEntity.Entity.EntityType == E_KernalEntityType.SKILL) {
                    KernalEntity atkCardOwner = fromEntity.Entity.ParentEntity.Lock();
                    cureInfo.Cure(atkCardOwner);
                }
            }
        }
    }

    /// <summary>
    /// Skill entities are not given a death action. They are removed from their parent's summons
    /// instead. Other entities get a Dead action that is started right away, and this buff is
    /// flagged for removal.
    /// </summary>
    private void MakeDeadAction(KernalEntity deadEntity) {
        if (deadEntity.EntityType == E_KernalEntityType.SKILL) {
            KernalEntity parent = deadEntity.GetParentEntity();
            if (parent != null) {
                parent.Model.SummonInfo.RemoveSummon(deadEntity, true, true);
            }
            return;
        }
        KOpDead op = (KOpDead)KCache.ActionReflector.Get(E_ActionType.Dead);
        op.SetSkillInfo(SkillInfo);
        if(SkillInfo != null) {
            KBattleEffectsInfo battleEffects = SkillInfo.Entity.Model.BattleEffectsInfo;
            if(battleEffects != null) {
                op.SetDeadEffectPath(battleEffects.KillEffectPath);
            }            
        }
        op.DeadEntity = deadEntity;
        KCache.ActionRoot.AddToList(op);
        op.InvokeStart(null);
        ForceRemove = true;
    }
    #endregion

    #region 内部类

    /// <summary>
    /// Alias of DefenderInfo, used throughout the damage code.
    /// </summary>
    public KernalEntity mTarget { get { return DefenderInfo; } }
    /// <summary>
    /// Must run while DefenderInfo is still set, because the command queue unlock reads it.
    /// DECREASE_SPEED and Binding buffs also leave the list they belong to. Every field returns to
    /// the state Start expects.
    /// </summary>
    protected override void Reset() {
        Active = false;
        if (DefenderInfo.KCmdQueue != null && mBuffInfo != null && mBuffInfo.lock_cmd_queue == 1) {
            DefenderInfo.KCmdQueue.SubLock();
        }
        if (mListBelong != null && mBuffInfo != null) {
            if ((mBuffInfo.buff_type == E_BuffType.DECREASE_SPEED) ||
                (mBuffInfo.buff_type == E_BuffType.Binding)) {
                mListBelong.Remove(this);
            }
            mListBelong = null;
        }
        TargetDead = false;
        if (ImpactSkills != null) {
            ImpactSkills.Clear();
        }
        GrayMode = true;
        ReleaseSkillEntity(ref mEffect);
        DefenderInfo = null;
        mBuffInfo = null;
        mRemoved = false;
        mElapsedTime = LFixed.zero;
        mBuffDuring = LFixed.zero;
        if (mCD != null) {
            mCD.Release();
            mCD = null;
        }

        mEffectFinished = false;
        buffValue = LFixed.zero;
        Content = null;
        ForceRemove = false;
        IsUseTargetValue = false;
        IsUseTargetScale = false;
        TargetValue = 0;
        SetSkillOrder(0);
        mImmuneList = null;
        OverLyingCount = 0;
        SuckRatio = LFixed.zero;
        Partner = null;
        Preposition = null;
        RemoveByDead = true;
        mAcceleratedSpeed = LFixed.zero;
        base.Reset();
    }

    /// <summary>
    /// Stops the movement a fear buff forced on the target.
    /// </summary>
    private void StopFearMove() {
        if (mTarget != null && mTarget.KMove != null) {
            mTarget.KMove.OnStopCmd_Internal();
        }
    }
    #region public field
    //DEF
    public KernalEntity DefenderInfo;
    /// <summary>
    /// Editor parameters for this action, created once in the constructor.
    /// </summary>
    public BuffActionInfo Model; //各参数

    //Table
    public TBL.X_Buff.Data.Values mBuffInfo;
    #endregion
    #region private field
    //BASE    
    public bool TargetDead {
        get;set;
    }
    private bool mForceRemove;
    public bool ForceRemove {
        get { return mForceRemove;}
        set { mForceRemove = value; }
    }

    /// <summary>
    /// Last overflow amount from OnCure, sent with OVER_CURE.
    /// </summary>
    private LFixed overCure = LFixed.zero; //治疗溢出
    /// <summary>
    /// Life-steal percent. It is taken from the table when it is not positive at Start, and a
    /// SetSuckBlood buff can overwrite it.
    /// </summary>
    public LFixed SuckRatio = LFixed.zero; //吸血比例
    /// <summary>
    /// Time accumulated by UpdateSelf. The buff ends once it reaches mBuffDuring.
    /// </summary>
    public LFixed mElapsedTime = LFixed.zero;

    #endregion
    /// <summary>
    /// A lasting buff advances its time, ramps INCREASE_SPEED values, announces a reached stack
    /// cap, and ticks until the duration runs out. The cap announcement repeats every frame while
    /// the count stays at the cap. An instant buff only waits for its effect to finish.
    /// </summary>
    protected override KActionResult UpdateSelf() {
        LFixed deltaTime = GameConfig.FTime;
        if (ForceRemove) { //优先于是否死亡 targetddead会在释放buffend时，还是true
            return KActionResult.FINISHED;
        }

        //死掉了
        if (TargetDead) {
            return KActionResult.FINISHED;
        }
        if (mNeedContinueUpdate) {
            mElapsedTime += deltaTime;
            if (BuffType == E_BuffType.INCREASE_SPEED && mAcceleratedSpeed != LFixed.zero) {
                SetBuffValue(mBuffValue + mAcceleratedSpeed * deltaTime);
            }
            if (BuffType == E_BuffType.OverlyingCount && mBuffInfo != null && MaxOverlyingCount > 0 && OverLyingCount >= MaxOverlyingCount) {
                KernalEntity curSkillEntity = SkillInfo.Parent.Entity;
                if (curSkillEntity.EntityType == E_KernalEntityType.SKILL) {
                    curSkillEntity = curSkillEntity.GetParentEntity();
                }
                if (curSkillEntity != null) {
                    curSkillEntity.KNotifier.DispatchCmd(E_CMD.BUFF_OVERLYINGCOUNT_MAX, mTarget);
                }
            }
            Tick();
            // The ending event for TransferDamage or DebuffTransHost goes to the caster's skill
            // entity before the buff finishes.
            if (mElapsedTime >= mBuffDuring) {
                // 转移伤害结束触发事件
                if (BuffType == E_BuffType.TransferDamage) {
                    SkillInfo.Entity.KNotifier.DispatchCmd(E_CMD.DEFENSE_DAMAGE,mTarget);
                }
                // 媚眼结束转移宿主的技能值
                if (BuffType == E_BuffType.DebuffTransHost) {
                    SkillInfo.Entity.KNotifier.DispatchCmd(E_CMD.AMORE_POSUI,mTarget);
                }
                return KActionResult.FINISHED;
            }
        } else {
            if (mEffectFinished) {
                return KActionResult.FINISHED;
            } else {
                return KActionResult.CONTINUE;
            }
        }
        return KActionResult.CONTINUE;
    }

    /// <summary>
    /// Fires only when the CD interval has elapsed. Debuffs skip the tick while the target is
    /// invincible to hits. ExtraEffectBuff re-adds its buffs each tick. Otherwise the stacked value
    /// is applied, or the table's overtime_value when the stacked value is zero.
    /// </summary>
    private void Tick() {
        if (mCD != null && mCD.CheckAndReset() && !TargetDead) {
            if (mTarget != null && mTarget.Model.EntityStateInfo.InvincibleHit && EffectType ==  E_EffectType.BT_DeBuff) {
                return;
            }
            if (mTarget != null && BuffType == E_BuffType.ExtraEffectBuff) {
                NormalAddBuff();
                return;
            }
            if (mBuffInfo != null) {
                if (mBuffValue != 0) {//优先对表格的instant_value/100进行乘算
                    ChangeValue(mBuffInfo.buff_type, (int)mBuffValue, true);
                } else {
                    if (mBuffInfo.overtime_value != 0) {
                        ChangeValue(mBuffInfo.buff_type, mBuffInfo.overtime_value, true);
                    }
                }
            }            
        }
    }

    /// <summary>
    /// The cap comes from the table, and a positive talent value replaces it after ×100 and
    /// rounding up. Example: a talent of 0.05 → cap 5.
    /// </summary>
    public void ChangeOverLyingCount() {
        if (mBuffInfo != null) {
            //设置叠加BUFF的最大数量
            SetMaxOverlyingCount(mBuffInfo.overlying_count);

            //天赋上升数量
            if (SkillInfo != null && SkillInfo.Parent != null) {
                KernalEntityModel gm = SkillInfo.Parent;
                if (gm.AllTalents != null && gm.AllTalents.HasTalentType((int)E_Talent.AddOverLyingCount)) {
                    LFixed addCount = gm.AllTalents.GetValue((int)E_Talent.AddOverLyingCount, mBuffInfo.id)*LFixed._100;
                    if (addCount.L > 0) {
                        SetMaxOverlyingCount(addCount.ceil);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Passed to AddBuff so that buffs added by this one share its skill order.
    /// </summary>
    private void ExecBeforeStart2(KOpBuff buff) {
        buff.SetSkillOrder(SkillOrder);
    }

    /// <summary>
    /// Adds every buff id in buff_param that exists in the buff table to the same target.
    /// </summary>
    private void NormalAddBuff() {
        if (mBuffInfo == null) {
            return;
        }
        List<int> buffIds = KernalCache.Instance.SplitManager.GetListInt(mBuffInfo.buff_param, ',');
        for (int i = 0, count = buffIds.Count; i < count; ++i) {
            int buffid = buffIds[i];
            TBL.X_Buff.Data.Values config = null;            
            if (TBL.X_Buff.Data.map.TryGetValue(buffid, out config)) {
                AddBuff(buffid, mTarget, mExecBeforeStart2, null, true);
            }
        }
    }

    // 针对技能隐藏表现
    private void DisabledSkillStyle() {
        if (DefenderInfo != null && DefenderInfo.Model != null && DefenderInfo.Model.ConfigData != null && DefenderInfo.Model.ConfigData.HeroConfig != null && mBuffInfo != null) {
            List<int> skillStyle = KernalCache.Instance.SplitManager.GetListInt(mBuffInfo.buff_param, ',');
            int[] heroSkills = DefenderInfo.Model.ConfigData.HeroConfig.skill;
            if (skillStyle == null || skillStyle.Count == 0) {
                ImpactSkills.AddRange(heroSkills);
            } else {
                for (int i = 0, imax = heroSkills.Length; i < imax; ++i) {
                    int sid = heroSkills[i];
                    TBL.X_Skill.Data.Values config;
                    if(!TBL.X_Skill.Data.map.TryGetValue(sid, out config)) {
                        continue;
                    }
                    if(skillStyle.Contains(config.skill_style)) {
                        ImpactSkills.Add(sid);
                    }
                }
            }
        }
    }

    // 目标 禁用所有技能
    private void DisabledAllSkill() {
        if (mTarget == null) {
            return;
        }
        if (mTarget.EntityType == E_KernalEntityType.SHIELD) {
            return;
        }
        if (DefenderInfo != null && DefenderInfo.Model != null && DefenderInfo.Model.ConfigData != null 
            && DefenderInfo.Model.ConfigData.HeroConfig != null) {
            int[] heroSkills = DefenderInfo.Model.ConfigData.HeroConfig.skill;
            for (int i = 0, imax = heroSkills.Length; i < imax; ++i) {
                int sid = heroSkills[i];
                ImpactSkills.Add(sid);
            }
        }else {
            KernalCache.Instance.DriverTimer.SetTimeout((ctx) => {
                if (DefenderInfo != null && DefenderInfo.Model != null && DefenderInfo.Model.ConfigData != null
                    && DefenderInfo.Model.ConfigData.HeroConfig != null) {
                    int[] heroSkills = DefenderInfo.Model.ConfigData.HeroConfig.skill;
                    for (int i = 0, imax = heroSkills.Length; i < imax; ++i) {
                        int sid = heroSkills[i];
                        ImpactSkills.Add(sid);
                    }
                }
            }, LFixed._01);
            }
    }

    /// <summary>
    /// Halts the target's movement flag and animator. OnBeforeReset turns the animator back on for
    /// stealth buffs.
    /// </summary>
    private void StopAnimtor() {
        if (mTarget.EntityType == E_KernalEntityType.SKILL) {
            return;
        }
        if (mTarget.KAnim != null) {
            if (mTarget.KMove != null) {
                mTarget.KMove.AngleInfo.SetMoving(false); //stop
            }
            mTarget.KAnim.SetAnimatorEnable(false);
        }
    }

    /// <summary>
    /// Plays the default animation. If the animation decision is not ready, one delayed retry is
    /// made.
    /// </summary>
    private void PlayIdleAction() {
        if (mTarget.EntityType == E_KernalEntityType.SKILL) {
            return;
        }
        if (mTarget.KAnim != null) {
            if (mTarget.KMove != null) {
                mTarget.KMove.AngleInfo.SetMoving(false); //stop
            }
            if (mTarget.KAnim.Decision != null) {
                mTarget.KAnim.Decision.PlayDefault();
            } else {
                KernalCache.Instance.DriverTimer.SetTimeout((ctx) => {
                    if (mTarget.KAnim.Decision != null) {
                        mTarget.KAnim.Decision.PlayDefault();
                    }
                }, LFixed._01);
            }
        }
    }

    public int GetEffectType() {
        return E_BuffType.CheckBuffEffectType(mBuffInfo);
    }

    /// <summary>
    /// The buff is removed from the target's container first, so the FEIGN_DEATH check sees only
    /// the other buffs still active. Critical amounts added in Start are removed, fear movement
    /// stops, HP elements and materials are restored.
    /// </summary>
    protected override void OnBeforeReset() {
        if (DefenderInfo != null) {
            KBuffData buffs = DefenderInfo.Model.AllBuffs;
            buffs.Remove(this);
        }
        switch (BuffType) {
        case E_BuffType.BanSkillFear:
        case E_BuffType.BanMoveToFear:
            StopFearMove(); break;
        case E_BuffType.IncreaseCriticalPercent:
            if (mTarget != null && mTarget.Model != null && mTarget.Model.CriticleInfo != null) {
                mTarget.Model.CriticleInfo.RemoveRand(increasedCriticalPercent);
            }
            break;
        case E_BuffType.IncreaseCriticalMultiplier:
            if (mTarget != null && mTarget.Model != null && mTarget.Model.CriticleInfo != null) {
                mTarget.Model.CriticleInfo.RemovePow(increasedCriticalMultiplier);
            }
            break;
        case E_BuffType.INCREASE_HP_UPPER:  //增加生命值上限
            ExecuteIncreaseHpUpper(false); break;
        case E_BuffType.FEIGN_DEATH: {  //伪死
                if (mTarget != null && mTarget.Model != null && mTarget.Model.HP != null) {
                    mTarget.Model.HP.SetFeignDead(mTarget.Model.AllBuffs.HasBuffType(E_BuffType.FEIGN_DEATH));
                }
                break;
            }
        case E_BuffType.MiscStealthWithReturn: {
                if (mTarget != null) {
                    if (mTarget.KAnim != null) {
                        mTarget.KAnim.SetAnimatorEnable(true);
                    }
                    mTarget.KDisplay.ResetMaterial(mMaterialIndex);
                }
                break;
            }
        }
        increasedCriticalPercent = 0;
        increasedCriticalMultiplier = 0;
        mMaterialIndex = 0;
    }

    private int increasedCriticalPercent = 0;     //增加的暴击概率量
    private int increasedCriticalMultiplier = 0;  //增加的暴击伤害量

    private int mMaterialIndex;

    //替换相关 BUFF
    private const int DONT_REPLACE = 0;  //不替换
    private const int REPLACE_ID = 1; //根据ID替换
    private const int REPLACE_TYPE = 2;  //根据类型替换

    /// <summary>
    /// Handle of the HP-cap element. 0 means none is held.
    /// </summary>
    private int hpElementIndex = 0;

    //值系列
    private LFixed buffValue;

    public KBuffData mListBelong;
    private System.Action<KOpBuff> mExecBeforeStart2;
    private System.Action<ITimerContext> mOnTimeOut;

    // 是否效果时间达到了做为判断
    private bool mEffectFinished = false;
    //特效
    private KernalEntity mEffect;
    //是否已死或被吃掉
    private bool mRemoved;
    private bool mNeedContinueUpdate = false;
    /// <summary>
    /// Tick interval created in Start from the table's circle. It is released in Reset.
    /// </summary>
    private KCD mCD; //判定CD eg.10次 2秒一次

    #region BUFF脚本执行机构
    private static readonly char[] SPLICT = new char[] {','};

    //游戏状态接口
    public static class BuffImmune {
        //buff和技能属性的配置 免疫BUFF不受以下技能影响
        public static bool CanImmuneBuffType(KernalEntity target, int BuffType) {
            if (target.Model == null || target.Model.ConfigData == null || target.Model.ConfigData.HeroConfig == null) {
                return false;
            }
            int targetType = target.Model.ConfigData.HeroConfig.TypeID;
            if (targetType != 0) {
                TBL.X_EntityType.Data.Values types;
                if (TBL.X_EntityType.Data.map.TryGetValue(targetType, out types)) {
                    int[] immerType = types.immune;
                    for (int i = 0, imax = immerType.Length; i < imax; ++i) {
                        int ti = immerType[i];
                        if (ti == BuffType) {
                            return true;
                        }
                    }
                } else {
                    return false;
                }
            }
            return false;
        }
    }

    #endregion
    #endregion
}
}
