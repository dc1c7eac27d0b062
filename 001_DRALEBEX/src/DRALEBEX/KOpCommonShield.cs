/*
 * Runs a skill's shield phase: it creates a shield entity whose HP is backed by a skill power,
 * places collision triggers for it, keeps it alive for a set time and reports how much it
 * absorbed. Start resolves parameters in InitParam, picks and tops up the power, builds the entity
 * and triggers in StartShield, then flags the skill, and optionally a parent skill, as shielding.
 * Each UpdateSelf counts down, checks the end conditions, moves the triggers when following and
 * can scan them for overlapping entities. Damage reaches OnBearDamage through the entity's
 * callback, and ExecuteShieldEnd and Reset close the phase.
 */
namespace DRALEBEX
{
    using System;
    using System.Collections.Generic;

    public class KOpCommonShield : KBaseAction
    {
        public CommonShieldActionInfo Model;

        private KernalEntity mShieldEffect;
        private KernalEntity mDamageEntity;
        private Rot mLogicRot;
        private Vec3 mLogicPos;
        private KAnimComponent mAnim;
        private KDisplayComponent mDis;
        private KSkillPowerInfo mPowerInfo;
        private LFixed mStartHp;//护盾开始时的血量
        //天赋相关
        private LFixed mTalentEffectHp;
        /// <summary>
        /// Base absorb value, card-adjusted in InitParam when absorb card effects are set. It is
        /// offered as id 4, and when positive it is enough on its own to fire OnAbsorbHit at the
        /// end.
        /// </summary>
        private LFixed mBaseAbsorbHitValue;
        private string mEffectPath;
        /// <summary>
        /// Holds the rects or the single circle made by CreateChecker; Reset removes each one from
        /// the same physics list it joined before releasing it.
        /// </summary>
        private List<KTrigger> mCheckerList = new List<KTrigger>();//触发器
        private int mAbsorbHit;
        private bool mIsComplete;
        private LFixed mRemainTime;
        /// <summary>
        /// Entities already handled in the current scan, so an entity that overlaps several
        /// triggers is processed once per frame; created on first use through CheckRecord.
        /// </summary>
        private List<KernalEntity> mCheckRecord;
        /// <summary>
        /// Last entity matched by DisposeCheckList, offered to following actions as id 2, with its
        /// position as id 7.
        /// </summary>
        private KernalEntity nearestCheck;
        private KernalEntity targetEntity;
        private Rot tempShieldRot;
        private Vec3 tempShieldPos;
        /// <summary>
        /// Card-adjusted damage step for OnNormalDamageThreshold; InitParam assigns it only when a
        /// threshold card effect is configured.
        /// </summary>
        private int DamageThresholdValue;
        private LFixed DamageThresholdPersent;
        private int mNearestDamageValue;
        /// <summary>
        /// Damage summed by OnBearDamage since the last threshold event; each threshold rule either
        /// subtracts from it or resets it.
        /// </summary>
        private int mAggregateDamage;
        private Action<int, KernalEntity> mOnBearDamage;

        public KOpCommonShield()
        {
            Model = new CommonShieldActionInfo();
            SetEditorInfo(Model);
            // The delegate is created once here, so CreateShieldEffect assigns the same instance
            // instead of making a new delegate on every start.
            mOnBearDamage = OnBearDamage;
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCommonShield>(E_KActionType.KOpCommonShield, "护盾施放阶段");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as CommonShieldActionInfo;
        }

        /// <summary>
        /// Damage absorbed as computed by ExecuteShieldEnd; following actions read it as id 1.
        /// </summary>
        public int CalAbsorbHit
        {
            get { return mAbsorbHit; }
        }

        private List<KernalEntity> CheckRecord
        {
            get
            {
                if (mCheckRecord == null)
                {
                    mCheckRecord = new List<KernalEntity>();
                }
                return mCheckRecord;
            }
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            // InitParam must run first, because it sets targetEntity, the effect path and the
            // talent percent that StartShield and the HP setup below rely on.
            InitParam(prevNode);
            mAnim = SkillInfo.Entity.KAnim;
            mDis = SkillInfo.Entity.KDisplay;
            // A positive ShieldPowerID borrows another skill's power. A summon set to use its
            // parent's power looks it up on the parent entity, and anything else looks it up on
            // SkillInfo.mParent; otherwise the shield uses this skill's own Power.
            if (Model.ShieldPowerID > 0)
            {
                if (Model.SummonUseParentPower && SkillInfo.Entity.EntityType == E_KernalEntityType.SUMMON)
                {
                    mPowerInfo = SkillInfo.Entity.GetParentEntity().Model.SkillStatusInfo.GetPowerInfo(Model.ShieldPowerID);
                }
                else
                {
                    mPowerInfo = SkillInfo.mParent.GetPowerInfo(Model.ShieldPowerID);
                }
            }
            else
            {
                mPowerInfo = SkillInfo.Power;
            }
            var addValue = GetShieldPowerAddValue();
            mPowerInfo.SetShieldValue(addValue);
            if (Model.CardAddShieldHp && Model.ShildCardEffectID > 0)
            {
                // The card result is taken on base plus bonus, but CardValue keeps only what the
                // card adds beyond both: base 100, bonus 20 and a card result of 150 give
                // CardValue 30.
                var currentValue = KCache.CardUtil.GetCardValue(Model.ShildCardEffectID, SkillInfo.Entity, addValue + mPowerInfo.BaseValue);
                mPowerInfo.CardValue = currentValue - mPowerInfo.BaseValue - addValue;
            }
            mPowerInfo.UpdateMaxValue();
            // With NeedMaxPowerByEnd, the power starts full at its updated Max.
            if (Model.NeedMaxPowerByEnd)
            {
                mPowerInfo.SetCurrent(mPowerInfo.Max);
            }
            StartShield();
            // The shield HP display is bound to the target's display only when the target is the
            // skill's parent entity; otherwise it gets none.
            if (targetEntity != null)
            {
                if (targetEntity.Model.ID == SkillInfo.Parent.ID)
                {
                    (mShieldEffect.Model.HP as KShieldHpInfo).InitDisplayComponent(targetEntity.KDisplay, SkillInfo.SkillID,!Model.NotChangeSkillPower);
                }
                else
                {
                    (mShieldEffect.Model.HP as KShieldHpInfo).InitDisplayComponent(null, SkillInfo.SkillID, !Model.NotChangeSkillPower);
                }
            }
            // A non-zero extra percent scales the shield's current HP and rounds the result: 200
            // with 0.25 becomes 250.
            if (Model.ExtraPowerPercent.L != 0L)
            {
                var tHpInfo = mShieldEffect.Model.HP;
                tHpInfo.Current = Fix.ToFix((tHpInfo.Current * (LFixed.one + Model.ExtraPowerPercent)).round);
            }
            // IsFollow wins when both follow flags are set; the two differ only in the mode number
            // passed to AttachTo.
            if (Model.IsFollow)
            {
                mShieldEffect.AttachTo(targetEntity, Vec3.zero, Rot.identity,
                    AttachPointConvertor.ToInt(Model.EffectAttachPoint), 0, true);
            }
            else if (Model.IsFollow2)
            {
                mShieldEffect.AttachTo(targetEntity, Vec3.zero, Rot.identity,
                    AttachPointConvertor.ToInt(Model.EffectAttachPoint), 3, true);
            }
            // Captured after every HP adjustment above, so absorbed damage and the per-hit cap in
            // OnBearDamage are measured from the final starting HP.
            mStartHp = mShieldEffect.Model.HP.Current;
            //判断是否是英雄大招特效的条件
            mTalentEffectHp = (mShieldEffect.Model.HP.BaseMaxHp * DamageThresholdPersent) / LFixed._100;
            // These flags stay set until Reset clears the same ones in the same way.
            SkillInfo.mOnShield = true;
            if (Model.ParentOnShield > 0)
            {
                var parent = SkillInfo.Entity.GetParentEntity();
                if (parent != null)
                {
                    KSkillInfo parentSkill = parent.Model.SkillStatusInfo.GetSkillInfoBySkillID(Model.ParentOnShield);
                    if (parentSkill != null)
                    {
                        parentSkill.mOnShield = true;
                    }
                }
            }
            EventTiming((int) KBaseAction.TriggerEvent.StartOnShield, null);
        }

        /// <summary>
        /// Computes the extra shield amount from the skill config and the parent's buffs; it
        /// returns zero when SkillInfo, its Config or its Parent is missing.
        /// </summary>
        public LFixed GetShieldPowerAddValue()
        {
            LFixed ret = LFixed.zero;
            if (SkillInfo != null && SkillInfo.Config != null && SkillInfo.Parent != null)
            {
                if (StringExt.Filled(SkillInfo.Config.shield_add_param))
                {
                    var split = KernalCache.Instance.SplitManager;
                    // shield_add_param holds two integers, the type and then a ratio in
                    // ten-thousandths: "1,2500" on a base total of 4000 gives 1000.
                    var configAddValue = split.GetListInt(SkillInfo.Config.shield_add_param, ',');
                    if (configAddValue.Count == 2)
                    {
                        LFixed ratio = Fix.ToFix(configAddValue[1])/LFixed._10000;
                        int valueType = configAddValue[0];
                        KHpInfo parentHpInfo;
                        // For a summon parent, the HP source is the summon's own parent entity.
                        if (SkillInfo.Parent.Entity.EntityType == E_KernalEntityType.SUMMON)
                        {
                            parentHpInfo = SkillInfo.Parent.Entity.GetParentEntity().Model.HP;
                        }
                        else
                        {
                            parentHpInfo = SkillInfo.Parent.HP;
                        }
                        // A missing HP source returns zero at once and skips the buff adjustment
                        // below.
                        if (parentHpInfo == null)
                        {
                            return LFixed.zero;
                        }
                        // Types 1, 2 and 3 read base total, additional and total HP; any other
                        // type leaves the amount at zero.
                        if (valueType == 1)
                        {
                            ret = parentHpInfo.GetBaseTotal()*ratio;
                        }
                        else if(valueType == 2)
                        {
                            ret = parentHpInfo.GetAdditional() * ratio;
                        }
                        else if (valueType == 3)
                        {
                            ret = parentHpInfo.GetTotal() * ratio;
                        }
                    }
                    else
                    {
                        UnityEngine.Debug.LogError("护盾技能 "+SkillInfo.SkillID+" 配置的shield_add_param有错误");
                    }
                }
                // Buffs of type ShieldPercentageChange then rework the amount, even when it is
                // still zero from a missing or malformed config; the property value is released
                // after its result is read.
                var parentBuffs = SkillInfo.Parent.AllBuffs;
                if (parentBuffs != null)
                {
                    var propertyValue = parentBuffs.GetPropertyValueByType(BuffFuncType.ShieldPercentageChange);
                    propertyValue.SetBaseValue(ret);
                    ret = propertyValue.Result;
                    KPropertyValue.Release(ref propertyValue);
                }
            }
            return ret;
        }

        private void InitParam(KBaseAction parent)
        {
            if (SkillInfo != null && SkillInfo.Parent != null && SkillInfo.Entity != null)
            {
                // The card-adjusted threshold applies the first card effect id to the configured
                // DamageThresholdValue.
                if (StringExt.Filled(Model.DamageThresholdValueCardEffect) && Model.DamageThresholdValueCardEIDL != null && Model.DamageThresholdValueCardEIDL.Count > 0)
                {
                    DamageThresholdValue =
                        (int)
                            KCache.CardUtil.GetCardValue(
                                Model.DamageThresholdValueCardEIDL[0], SkillInfo.Entity, Fix.ToFix(Model.DamageThresholdValue));
                }
            }
            // Without a configured target, the shield belongs to the caster entity.
            if (StringExt.Filled(Model.TargetEntity))
            {
                SetParamValue(parent, Model.TargetEntity, out targetEntity);
            }
            else
            {
                targetEntity = SkillInfo.Entity;
            }
            // The percent is zeroed on each start and set from the user status only when
            // TalentChange is on and the stored value is non-zero.
            DamageThresholdPersent = LFixed.zero;
            if (Model.TalentChange)
            {
                var userStatus = SkillInfo.GetUserStatus();
                var percent = userStatus.TryGetFiexed("TalentChange");
                if (percent!= LFixed.zero)
                {
                    DamageThresholdPersent = percent;
                }
            }
            if (StringExt.Filled(Model.AbsorbHitCardEffect) && Model.AbsorbHitCardEIDL != null && Model.AbsorbHitCardEIDL.Count > 0)
            {
                mBaseAbsorbHitValue = GetBaseAbsorbHitValue();
            }
            else
            {
                mBaseAbsorbHitValue = Model.BaseAbsorbHitValue;
            }

#region 如果配置了护盾位置则初始化
            // Configured rotation and position are resolved once here, and CalculateShieldLogicPos
            // uses them in place of the computed ones.
            if (StringExt.Filled(Model.ShieldRot))
            {
                SetParamValue_Rot(parent, Model.ShieldRot, out tempShieldRot);
            }
            if (StringExt.Filled(Model.ShieldPos))
            {
                SetParamValue_Vec3(parent, Model.ShieldPos, out tempShieldPos);
            }
            #endregion

            // The card variant of the effect is used only when the parent actually holds the card
            // named by ShildCardEffectID.
            bool usedCard = false;
            if (Model.ShildCardEffectID != 0 && SkillInfo.Parent.CardInfo.CheckHasCardByEffectID(Model.ShildCardEffectID))
            {
                usedCard = true;
            }
            if (usedCard)
            {
                mEffectPath = Model.CardEffect;
            }
            else
            {
                mEffectPath = Model.Effect;
            }
        }

        private LFixed GetBaseAbsorbHitValue()
        {
            // Called only when AbsorbHitCardEIDL has entries; the first id adjusts
            // BaseAbsorbHitValue, and without an entity the raw value is returned.
            if (SkillInfo.Entity != null)
            {
                return KCache.CardUtil.GetCardValue(Model.AbsorbHitCardEIDL[0], SkillInfo.Entity, Model.BaseAbsorbHitValue);
            }
            return Model.BaseAbsorbHitValue;
        }

        /// <summary>
        /// Ids 1 to 10 expose shield results and objects to following actions; any other id, or an
        /// id whose source is null, returns an empty parameter.
        /// </summary>
        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam param;
            param = new CommonActionParam();

            switch (id)
            {
                case 1:
                    param = CommonActionParam.INIT_I(CalAbsorbHit);
                    break;
                case 2:
                    param.O = nearestCheck;
                    break;
                case 3:
                    param = CommonActionParam.INIT_I(mNearestDamageValue);
                    break;
                case 4:
                    param = CommonActionParam.INIT_F(mBaseAbsorbHitValue);
                    break;
                case 5:
                    if (mShieldEffect != null)
                    {
                            param = CommonActionParam.INIT_V3(mShieldEffect.Transform.position);
                    }
                    break;
                case 6:
                    if (mShieldEffect != null)
                    {
                        param = CommonActionParam.INIT_Q(mShieldEffect.Transform.rotation);
                    }
                    break;
                case 7:
                    if (nearestCheck != null)
                    {
                        param = CommonActionParam.INIT_V3(nearestCheck.Transform.position);
                    }
                    break;
                case 8:
                    if (mShieldEffect != null)
                    {
                        param.O = mShieldEffect;
                    }
                    break;
                case 9:
                    param.O = targetEntity;
                    break;
                case 10:
                    if (mDamageEntity != null)
                    {
                        param.O = mDamageEntity;
                    }
                    break;
            }
            return param;
        }

        protected override void Reset()
        {
            // Shield flags are cleared first, mirroring how Start set them on this skill and on
            // the parent skill.
            SkillInfo.mOnShield = false;
            if (Model.ParentOnShield > 0)
            {
                var parent = SkillInfo.Entity.GetParentEntity();
                if (parent != null)
                {
                    KSkillInfo parentSkill = parent.Model.SkillStatusInfo.GetSkillInfoBySkillID(Model.ParentOnShield);
                    if (parentSkill != null)
                    {
                        parentSkill.mOnShield = false;
                    }
                }
            }
            base.Reset();
            // If the shield is stopped before it completed, the end step still runs so absorb and
            // Completed events fire. It must come before ReleaseShieldEntity because it reads the
            // entity's HP.
            if (!mIsComplete)
            {
                ExecuteShieldEnd();
            }
            mDis.SetSkillLifeBarActive(false);
            if (mShieldEffect!=null)
            {
                (mShieldEffect.Model.HP as KShieldHpInfo).ResetDisplayComponent();
            }
            ReleaseShieldEntity(ref mShieldEffect);
            // Each trigger leaves the physics list CreateChecker added it to, and with CheckUnit
            // each rect also has its path-finder hit cleared, before the trigger is released.
            if (mCheckerList != null && mCheckerList.Count > 0)
            {
                for (int i = 0, imax = mCheckerList.Count; i < imax; i++)
                {
                    var item = mCheckerList[i];
                    switch (Model.ShieldType)
                    {
                        case E_CommonShieldType.DEFAULT:
                        case E_CommonShieldType.RectGroup:
                            KBaseAction.KCache.Phys.mDynamicRectItems.RemoveDelay(item as KRectInfo);
                            if (Model.CheckUnit)
                            {
                                var pathFinder = KernalCache.Instance.PathFinder;
                                if (pathFinder != null)
                                {
                                    pathFinder.ChangeHit(item as KRectInfo, false);
                                }
                            }
                            break;
                        case E_CommonShieldType.ANNULUS:
                            KBaseAction.KCache.Phys.mDynamicCircleItems.RemoveDelay(item as KCircleInfo);
                            break;
                    }
                    item.Release();
                }
                mCheckerList.Clear();
            }
            mPowerInfo = null;
            // Skill time values set for the active-type display are zeroed again.
            if (Model.IsUseActiveType)
            {
                SkillInfo.SetRemainSkillTime(LFixed.zero);
                SkillInfo.SetTotalSkillTime(LFixed.zero);
            }
            SkillInfo.mFiring = false;
            SkillInfo.mFireStateUI = false;
            // Removes the firing action that CalculateShieldLogicPos registered for following
            // shields.
            if (mAnim != null)
            {
                mAnim.AngleInfo.StopFiringAction<KOpCommonShield>(this);
            }
            mAnim = null;
            mIsComplete = false;
            mStartHp = LFixed.zero;
            mTalentEffectHp = LFixed.zero;
            mNearestDamageValue = 0;
            mAggregateDamage = 0;
            mBaseAbsorbHitValue = LFixed.zero;
        }

        private void StartShield()
        {
            // With no Effect configured, no entity or trigger is made and the shield counts as
            // complete at once.
            if (!StringExt.Filled(Model.Effect))
            {
                mIsComplete = true;
                return;
            }
            CreateShieldEffect();
            CreateChecker();
        }

        private void CreateShieldEffect()
        {
            // The entity is built from the chosen effect path and backed by mPowerInfo; its
            // BearDamageCallBack routes each hit it takes to OnBearDamage.
            mShieldEffect =KernalCache.Instance.Factory.CreateShieldEntity(mEffectPath, SkillInfo.Entity,mPowerInfo, SkillInfo.GetCasterSkinID);
            mShieldEffect.BearDamageCallBack = mOnBearDamage;
            if (StringExt.Filled(Model.ShildCardEffect) && Model.ShildCardEffectList != null && Model.ShildCardEffectList.Count > 0)
            {
                mShieldEffect.CardIds = Model.ShildCardEffectList;
            }
            // The sound uses Model.Effect even when the card effect path was chosen.
            mDis.PlayAudioSkillEffect(Model.Effect);
            mShieldEffect.Model.SetTeamID(SkillInfo.Entity.Model.TeamID);
            // Duration comes either from the effect's config entry keyed by the effect path, which
            // must exist in SkillEffectConfigDic, or from PlayTime.
            if (Model.UseEffectTime)
            {
                SkillEffectConfig owner = Model.SkillEffectConfigDic[mEffectPath];
                mRemainTime = owner.Duration;
            }
            else
            {
                mRemainTime = Model.PlayTime;
            }
            // Active-type skills show the shield time as the skill's total and remaining time, and
            // UpdateSelf keeps the remaining time in step.
            if (Model.IsUseActiveType)
            {
                SkillInfo.SetTotalSkillTime(mRemainTime);
                SkillInfo.SetRemainSkillTime(mRemainTime);
            }
            mDis.SetSkillLifeBarActive(Model.IsShowLifeBar);
        }

        private void CreateChecker()
        {
            // Shield data supplies the local quadrangle shapes for each effect path; a missing
            // entry leaves a default rect with the corners it was obtained with.
            var shieldData = KernalCache.Instance.Scene.mShieldData;
            switch (Model.ShieldType)
            {
                case E_CommonShieldType.DEFAULT:
                {
                    IList<Quadrangle> quadranglelist;
                    var rect = KRectInfo.Get();
                    mCheckerList.Clear();
                    mCheckerList.Add(rect);
                    rect.SetEntity(mShieldEffect);
                    // The entity's team is set again here to the parent's team, replacing the
                    // caster entity's team set in CreateShieldEffect.
                    mShieldEffect.Model.SetTeamID(SkillInfo.Parent.TeamID);
                    if (Model.IsObstacle)
                    {
                        rect.SetTag(E_TagI.WALL);
                    }
                    else
                    {
                        rect.SetTag(E_TagI.ENTITY);
                    }
                    if (shieldData != null)
                    {
                        quadranglelist = shieldData.GetShieldData(mEffectPath);
                        if (quadranglelist != null)
                        {
                            var kfourp = quadranglelist[0];
                            rect.localA = kfourp.localA;
                            rect.localB = kfourp.localB;
                            rect.localC = kfourp.localC;
                            rect.localD = kfourp.localD;
                        }
                    }
                    // The transform is placed before CalculatePoints so the rect's points are
                    // worked out at the shield's position.
                    CalculateShieldLogicPos();
                    rect.CalculatePoints();
                    KBaseAction.KCache.Phys.mDynamicRectItems.AddDelay(rect);
                    // With CheckUnit, the rect is also passed to the path finder's ChangeHit with
                    // true, which Reset reverses with false.
                    if (Model.CheckUnit)
                    {
                        var pathFinder = KernalCache.Instance.PathFinder;
                        if (pathFinder != null)
                        {
                            pathFinder.ChangeHit(rect, true);
                        }
                    }
                }
                    break;
                // RectGroup makes one rect per quadrangle in the effect's shape data; with no data
                // it makes none.
                case E_CommonShieldType.RectGroup:
                {
                    mCheckerList.Clear();
                    if (shieldData != null)
                    {
                        var quadranglelist = shieldData.GetShieldData(mEffectPath);
                        for (int i = 0, imax = quadranglelist != null ? quadranglelist.Count : 0; i < imax; i++)
                        {
                            var kfourp = quadranglelist[i];
                            var rect = KRectInfo.Get();
                            if (Model.IsObstacle)
                            {
                                rect.SetTag(E_TagI.WALL);
                            }
                            else
                            {
                                rect.SetTag(E_TagI.ENTITY);
                            }
                            mCheckerList.Add(rect);
                            rect.localA = kfourp.localA;
                            rect.localB = kfourp.localB;
                            rect.localC = kfourp.localC;
                            rect.localD = kfourp.localD;
                            rect.SetEntity(mShieldEffect);
                            KBaseAction.KCache.Phys.mDynamicRectItems.AddDelay(rect);
                        }
                    }
                    CalculateShieldLogicPos();
                    for (int i = 0, imax = mCheckerList.Count; i < imax; i++)
                    {
                        KRectInfo item = mCheckerList[i] as KRectInfo;
                            item.CalculatePoints();
                    }
                }
                    break;
                case E_CommonShieldType.ANNULUS:
                {
                    var circle = KCircleInfo.Get();
                    mCheckerList.Clear();
                    mCheckerList.Add(circle);
                    circle.radius = Model.Radius;
                    // The inner size is radius minus thickness: Radius 5 and Thickness 1 give 4.
                    circle.mSizer = Model.Radius - Model.Thickness;
                    circle.SetEntity(mShieldEffect);
                    // A circle keeps any tag it already has unless it is an obstacle; only an
                    // untagged circle becomes ENTITY.
                    if (Model.IsObstacle)
                    {
                        circle.SetTag(E_TagI.WALL);
                    }
                    else if (circle.Tag == E_TagI.UNTAGGED)
                    {
                        circle.SetTag(E_TagI.ENTITY);
                    }
                    CalculateShieldLogicPos();
                    circle.CalculatePoints();
                    KBaseAction.KCache.Phys.mDynamicCircleItems.AddDelay(circle);
                }
                    break;
            }
        }

        /// <summary>
        /// Works out the shield's position and rotation and copies them to every trigger and to the
        /// entity; it runs once at creation and on every frame for following shields.
        /// </summary>
        private void CalculateShieldLogicPos()
        {
            var deltaV3 = Model.PosDelta_V3;
            var firingAngle = Tr.Angle(SkillInfo.TargetX, SkillInfo.TargetZ);
            // Rotation is the resolved ShieldRot if configured, otherwise the skill's rotation.
            if (!StringExt.Filled(Model.ShieldRot))
            {
                mLogicRot = SkillInfo.SkillRot;
            }
            else
            {
                mLogicRot = tempShieldRot;
            }

            // Without ShieldPos, the position is the target's position plus PosDelta_V3 turned by
            // that rotation, so the offset follows the facing.
            if (!StringExt.Filled(Model.ShieldPos))
            {
                KLogicTransform trans = targetEntity.Transform;
                Vec3 logicTargetPos = (mLogicRot * deltaV3);
                mLogicPos = trans.position + logicTargetPos;
            }
            else
            {
                mLogicPos = tempShieldPos;
            }

            if (mCheckerList != null)
            {
                for (int i = 0, imax = mCheckerList.Count; i < imax; i++)
                {
                    KTrigger item = mCheckerList[i];
                    item.mLogicTransform.position = mLogicPos;
                    item.mLogicTransform.rotation = mLogicRot;
                }
            }
            mShieldEffect.Transform.position = mLogicPos;
            mShieldEffect.Transform.rotation = mLogicRot;
            // A following shield also drives the firing angle toward the skill target; Reset
            // removes this again.
            if (Model.IsFollow && !Model.IgnoreFiring)
            {
                mAnim.AngleInfo.SetFiringAction<KOpCommonShield>(firingAngle, this, LFixed._05);
            }
        }

        protected override KActionResult UpdateSelf()
        {
            // Remaining time drops by one frame on each update, and reaching zero marks
            // completion.
            mRemainTime -= GameConfig.FTime;
            if (Model.IsUseActiveType)
            {
                SkillInfo.SetRemainSkillTime(mRemainTime);
            }
            if (mRemainTime <= 0)
            {
                mIsComplete = true;
            }
            // A following shield also ends when the fire UI state goes off, unless
            // NoUseFireStateUIClose is set, or when the parent has a FallDown, Pull or Groggy
            // buff.
            if (Model.IsFollow)
            {
                if (!SkillInfo.mFireStateUI)
                {//UI状态改变，停止生效
                    if (!Model.NoUseFireStateUIClose)
                    {
                        mIsComplete = true;
                    }
                }
                else if (SkillInfo.Parent.AllBuffs.HasBuffType(BuffFuncType.FallDown))
                {
                    mIsComplete = true;
                }
                else if (SkillInfo.Parent.AllBuffs.HasBuffType(BuffFuncType.Pull))
                {
                    mIsComplete = true;
                }
                else if (SkillInfo.Parent.AllBuffs.HasBuffType(BuffFuncType.Groggy))
                {
                    mIsComplete = true;
                }
            }
            // HP at or below zero ends the shield, including an obstacle shield zeroed by
            // DisposeCheckList.
            if (mShieldEffect.Model.HP.Current <= 0)
            {
                mIsComplete = true;
            }
            // The display gets a flag when HP falls below half.
            mShieldEffect.KDisplay.Set_SkillParam_Bool((mShieldEffect.Model.HP.GetRatio() < LFixed.half));
            mDis.SetSkillLifeBarPos(mShieldEffect.Transform.position);
            if (mIsComplete)
            {
                ExecuteShieldEnd();
                // A following shield stops the whole skill entry and returns CONTINUE; mIsComplete
                // is already true, so a later Reset skips the end step.
                if (Model.IsFollow)
                {
                    SkillInfo.Entry.ForceStop();
                    return KActionResult.CONTINUE;
                }
                SkillInfo.mFiring = false;
                return KActionResult.FINISHED;
            }
            // Following shields re-place their triggers every frame and lock the skill's target,
            // and mFiring is set on each frame while the shield is up.
            if (mCheckerList != null)
            {
                if (Model.IsFollow || Model.IsFollow2)
                {
                    CalculateShieldLogicPos();
                }
                if (Model.IsFollow)
                {
                    SkillInfo.LockTarget(this, mAnim);
                }
                SkillInfo.mFiring = true;
            }
            if (Model.CheckUnit)
            {
                // CheckRecord is cleared before and after the scan, so duplicates are filtered
                // within one frame only; each physics result is cloned and handed to
                // DisposeCheckList, which releases it.
                CheckRecord.Clear();
                switch (Model.ShieldType)
                {
                    case E_CommonShieldType.DEFAULT:
                    case E_CommonShieldType.RectGroup:
                    {
                        for (int i = 0, imax = mCheckerList.Count; i < imax; i++)
                        {
                            KRectInfo item = (mCheckerList[i] as KRectInfo);
                            var checkList = KBaseAction.KCache.Phys.Check(item).Clone();
                            DisposeCheckList(checkList);
                        }
                    }
                        break;
                    case E_CommonShieldType.ANNULUS:
                    {
                        for (int i = 0, imax = mCheckerList.Count; i < imax; i++)
                        {
                            KCircleInfo item = (mCheckerList[i] as KCircleInfo);
                            var checkList = KBaseAction.KCache.Phys.Check(item, null, false).Clone();
                            DisposeCheckList(checkList);
                        }
                    }
                        break;
                }
                CheckRecord.Clear();
            }
            return KActionResult.CONTINUE;
        }

        private void ExecuteShieldEnd()
        {
            // The absorbed amount is the HP lost since start, or the whole start HP if the shield
            // broke: start 500 and current 120 give 380, and current 0 gives 500.
            var currentHp = mShieldEffect.Model.HP.Current;
            if (currentHp > 0)
            {
                mAbsorbHit = (int)(mStartHp - mShieldEffect.Model.HP.Current);
            }
            else
            {
                mAbsorbHit = (int)mStartHp;
            }
            // OnAbsorbHit fires with the action root when anything was absorbed or a base absorb
            // value is set; Completed always fires.
            if (mAbsorbHit > 0 || mBaseAbsorbHitValue > 0)
            {
                EventTiming((int)KBaseAction.TriggerEvent.OnAbsorbHit, KBaseAction.KCache.ActionRoot);
            }
            EventTiming((int)KBaseAction.TriggerEvent.Completed, null);
        }

        private void DisposeCheckList(KPhys.ContentList checkList)
        {
            // Only triggers tagged ENTITY are handled, and each entity at most once per scan.
            for (int i = 0, imax = checkList.Count; i < imax; i++)
            {
                KPhys.Content item = checkList[i];
                KTrigger tri = item.Target;
                if (tri != null)
                {
                    switch (tri.Tag)
                    {
                        case E_TagI.ENTITY:
                        {
                            var entity = tri.Entity;
                            if (CheckRecord.Contains(entity))
                            {
                                continue;
                            }
                            // An obstacle shield overlapped by a hero, pawn or bastion has its HP
                            // set to zero, which ends it on the next update.
                            if (Model.IsObstacle)
                            {
                                if (entity.EntityType == E_KernalEntityType.HERO ||
                                    entity.EntityType == E_KernalEntityType.PAWN || entity.EntityType == E_KernalEntityType.BASTION)
                                {
                                    mShieldEffect.Model.HP.SetCurrent(0);
                                }
                            }
                            // Attackable entities fire friend or enemy events by comparing their
                            // team with the parent's team. OnFriendEnemyCheck fires only for
                            // friends other than the caster entity, and nearestCheck keeps the
                            // latest match.
                            if (entity != null && entity.CanBeAttacked)
                            {
                                if (entity.Model.TeamID == SkillInfo.Parent.TeamID)
                                {
                                    nearestCheck = entity;
                                    EventTiming((int) KBaseAction.TriggerEvent.OnFriendCheck, null);
                                    if (entity != SkillInfo.Entity)
                                    {
                                        EventTiming((int) KBaseAction.TriggerEvent.OnFriendEnemyCheck, null);
                                    }
                                }
                                if (entity.Model.TeamID != SkillInfo.Parent.TeamID)
                                {
                                    nearestCheck = entity;
                                    EventTiming((int) KBaseAction.TriggerEvent.OnEnemyCheck, null);
                                }
                                // An obstacle shield also moves each overlapping attackable entity
                                // out of the barrier.
                                if (Model.IsObstacle)
                                {
                                    if (entity.KMove != null)
                                    {
                                        entity.KMove.GetOutOfBarrier();
                                    }
                                }
                            }
                            CheckRecord.Add(entity);
                        }
                            break;
                    }

                }
            }
            // The cloned list is released once every entry has been processed.
            checkList.Release(false);
        }

        private void OnBearDamage(int value, KernalEntity skillInfoTarget)
        {
            // A hit is capped at the start HP: 450 against a start HP of 300 counts as 300.
            if (value > mStartHp)
            {
                value = (int)mStartHp;
            }
            mDamageEntity = skillInfoTarget;
            mAggregateDamage += value;
            mNearestDamageValue = value;
            EventTiming((int)KBaseAction.TriggerEvent.OnBearDamage, null);
            // The card-adjusted threshold fires once per full step passed and keeps the rest: step
            // 100 and a total of 250 fire twice and leave 50. The test is strictly greater, so
            // exactly 200 fires once and leaves 100.
            if (DamageThresholdValue > 0)
            {
                while (mAggregateDamage > DamageThresholdValue)
                {
                    mAggregateDamage = mAggregateDamage -DamageThresholdValue;
                    EventTiming((int) KBaseAction.TriggerEvent.OnNormalDamageThreshold, null);
                }
            }

            // The configured threshold fires at most once per hit because the loop zeroes the
            // total, and it sees the total after the step rule above has reduced it.
            if (Fix.ToFix(Model.DamageThresholdValue) > 0)
            {
                while (mAggregateDamage > Fix.ToFix(Model.DamageThresholdValue))
                {
                    mAggregateDamage = 0;
                    EventTiming((int)KBaseAction.TriggerEvent.OnCongratulateDamageThreshold, null);
                }
            }
            // The talent rule fires when the total reaches mTalentEffectHp, testing at least
            // rather than greater than, and it also zeroes the total.
            if (DamageThresholdPersent > 0 && mAggregateDamage >= mTalentEffectHp)
            {
                mAggregateDamage = 0;
                EventTiming((int)KBaseAction.TriggerEvent.OnTalentDamageDamageThreshold, null);
            }
        }
    }
}
