/*
 * Runs a sustained beam stage of a skill. Start resolves a target and the sweep timing, then plays
 * an optional start animation. When that animation ends, OnStarActionFinished spends power, plays
 * effects and builds the beam, and building the beam performs the first physics sweep. UpdateSelf
 * then re-aims the beam each frame and repeats the sweep until CheckCount sweeps have run; it
 * finishes on timeout, caster death or a blocking buff. Each sweep calls OnScane, which filters
 * contacts by team and entity type, raises hit events through HitEntityHandle and trims the beam
 * where it is blocked.
 */
using System;
using System.Collections.Generic;
using TBL;
using UnityEngine;
using X_SkillResConfig = TBL.X_SkillResConfig;
namespace DRALEBEX
{
public class KOpLightBeam : KBaseAction
{
    /// <summary>
    /// Time between sweeps, set in InitParam from SustaninTime and CheckCount.
    /// </summary>
    private LFixed mCheckTime;
    private bool mFirstHitHero;
    /// <summary>
    /// Number of sweeps done so far. It starts at 1 because MakeLightBeamEffect runs the first
    /// sweep, and UpdateSelf stops adding sweeps once it reaches Model.CheckCount.
    /// </summary>
    private int mCurCheckCount;
    /// <summary>
    /// Beam origin: the caster position plus Model.BulletDelta_V3, rotated by the skill rotation
    /// only when no Target parameter is set.
    /// </summary>
    private Vec3 mLightStartPos;
    /// <summary>
    /// Caster position; the sweep runs from here to mEndPos, not from mLightStartPos.
    /// </summary>
    private Vec3 mStartPos;
    /// <summary>
    /// Far end of the beam: mLightStartPos plus the beam direction times mMaxDistance.
    /// </summary>
    private Vec3 mEndPos;
    private Vec3 targetPos;
    /// <summary>
    /// Entity the beam aims at, taken from the Target parameter or else from CurrentTargetID.
    /// </summary>
    private KernalEntity targetDesc;
    /// <summary>
    /// Last entity passed to HitEntityHandle, returned by GetParentActionParam for id 3.
    /// </summary>
    private KernalEntity attack_targetDesc;
    private Vec3 direction;
    private Vec3 mHitPoint;
    private KernalEntity mLightBeamEffect;
    private KernalEntity mStartActionEffect;
    private KernalEntity mEndLightBeamEffect;
    /// <summary>
    /// Circle shape passed to the sweep. Only MakeLightBeamEffect creates it, so without a
    /// LightBeamEffect no sweep runs.
    /// </summary>
    private KCircleInfo mChecker;
    private Vec3 mLightBeamDir;
    /// <summary>
    /// Current visual beam length. It is reset to mMaxDistance before each sweep and shortened by
    /// CalLightBeamSize when a wall, a blocking shield or a blocking hero stops the beam.
    /// </summary>
    private LFixed mLightSize;
    private LFixed mMaxDistance;
    /// <summary>
    /// Seconds elapsed since the start action ended, derived from frame counts in UpdateSelf.
    /// </summary>
    private LFixed mSustaninTime;
    /// <summary>
    /// Elapsed time at which the next sweep is due.
    /// </summary>
    private LFixed mCurCheckTime;
    private KernalEntityModel mAM;
    private KAnimComponent mAnimCtrl;
    /// <summary>
    /// Frame at which the sustain phase began; elapsed time is measured from it.
    /// </summary>
    private int mStartFrame;
    /// <summary>
    /// Pooled record of the hit target and its hit count, read by AttachAttribute.
    /// </summary>
    private KLightBeamHitRecord mHitRecord;
    private Rot mSkillRot;
    private short mAngle;
    /// <summary>
    /// Set once elapsed time reaches SustaninTime; the action then finishes on the following
    /// update.
    /// </summary>
    private bool mTimeOut;
    /// <summary>
    /// Ids already handled in the current sweep, so an entity reported more than once in one sweep
    /// is hit only once. It is cleared before and after every sweep.
    /// </summary>
    private List<int> temp_EntityList = new List<int>();

    public LightBeamActionInfo Model;

    /// <summary>
    /// Binds the timer and sweep callbacks to delegate fields once, so every timeout and sweep
    /// reuses the same delegate instances.
    /// </summary>
    public KOpLightBeam()
    {
        this.Model = new LightBeamActionInfo();
        this.SetEditorInfo(this.Model);
        mCheckTime = LFixed.zero;
        mSustaninTime = LFixed.zero;
        mCurCheckCount = 1;
        mCurCheckTime = LFixed.zero;
        mOnScane = this.OnScane;
        mOnStartActionFinshed = this.OnStarActionFinished;
        mStartActionEffectEnd = OnStartActionEffectEnd;
    }
    public static void SetUp(KActionReflector R)
    {
        R.Regist<KOpLightBeam>(E_KActionType.KOpLightBeam, "光束阶段");
    }
    protected override void OnEditorInfoChange()
    {
        this.Model = this.EditorInfo as LightBeamActionInfo;
    }

    /// <summary>
    /// Cancels the pending start-action timer so OnStarActionFinished cannot fire after the action
    /// has been reset.
    /// </summary>
    protected override void OnBeforeReset()
    {
        RemoveTimeout(mStartActionTO);
    }

    /// <summary>
    /// Returns the action to its constructed state for reuse. AttachAttribute must run before the
    /// hit record is released because it reads that record. mCurCheckCount goes back to 1 to match
    /// the sweep MakeLightBeamEffect performs on the next run.
    /// </summary>
    protected override void Reset()
    {
        base.Reset();
        SkillInfo.mFiring = false;
        ReleaseSkillEntity(ref mStartActionEffect);
        ReleaseSkillEntity(ref mLightBeamEffect);
        ReleaseSkillEntity(ref mEndLightBeamEffect);
        if (this.mChecker != null)
        {
            this.mChecker.Release();
        }
        mTimeOut = false;
        mChecker = null;
        AttachAttribute();
        mHasFinishedStartAction = false;
        mSustaninTime = LFixed.zero;
        mCurCheckCount = (int)LFixed.one;
        mCurCheckTime = LFixed.zero;
        mStartFrame = (int)LFixed.zero;
        mLightStartPos = Vec3.zero;
        mEndPos = Vec3.zero;
        mLightSize = LFixed.zero;
        mLightBeamDir = Vec3.zero;
        mMaxDistance = LFixed.zero;
        if (mHitRecord != null)
        {
            mHitRecord.Release();
            mHitRecord = null;
        }
        this.mAnimCtrl = null;
        this.mAM = null;
        this.mFirstHitHero = false;
        this.attack_targetDesc = null;
        this.targetDesc = null;
    }
    /// <summary>
    /// Recomputes the beam's origin, direction and end from the caster's current position. With a
    /// Target parameter it aims straight at targetDesc, which must then be non-null, and adds
    /// BulletDelta_V3 unrotated. Otherwise it uses the skill's fire direction and rotates the
    /// offset with it. The beam effect's rotation follows, so the visual matches the sweep.
    /// </summary>
    void SetLightBeamBasePos()
    {
        mStartPos = SkillInfo.Entity.Transform.position;
        if (Model.Target.Filled())
        {
            Vec3 targetDir = targetDesc.Transform.position - mStartPos;
            mAngle = (short)Tr.Angle(targetDir.x, targetDir.z);
            mSkillRot = new Rot(mAngle);
            mLightStartPos = mStartPos + Model.BulletDelta_V3;
            mLightBeamDir = mSkillRot * Vec3.forward;
        }
        else
        {
            mAngle = SkillInfo.mFireDir;
            mSkillRot = SkillInfo.SkillRot;
            mLightStartPos = mStartPos + mSkillRot * Model.BulletDelta_V3;
            mLightBeamDir = mSkillRot * Vec3.forward;
        }
        if (mLightBeamEffect != null)
        {
            mLightBeamEffect.Transform.rotation = mSkillRot;
        }
        // Depends on mMaxDistance from InitParam; with a zero range the end equals the origin.
        mEndPos = mLightStartPos + mLightBeamDir * mMaxDistance;
    }

    /// <summary>
    /// Only id 3 is answered, with the last entity hit; any other id gets an empty param.
    /// </summary>
    public override CommonActionParam GetParentActionParam(int id)
    {
        CommonActionParam param = new CommonActionParam();
        switch (id)
        {
            case 3:
                param.O = this.attack_targetDesc;
                break;
        }
        return param;
    }

    /// <summary>
    /// Turns the caster toward targetDesc on the XZ plane. It writes the angle into the transform,
    /// the move and fire angles, the fire direction and SkillRot, so the untargeted branch of
    /// SetLightBeamBasePos aims the same way. Does nothing when there is no target.
    /// </summary>
    void LookAtTarget()
    {
        if (targetDesc != null)
        {
            var R = SkillInfo.Entity.Transform;
            Vec3 pos = R.position;
            Vec3 tpos = targetDesc.Transform.position;
            LFixed dirX = tpos.x - pos.x;
            LFixed dirZ = tpos.z - pos.z;
            int angle = Tr.Angle(dirX, dirZ);
            var aInfo = SkillInfo.Parent.AngleInfo;
            R.rotation = new Rot(angle);
            aInfo.SetMoveAngle(angle);
            aInfo.SetFireAngle(angle);
            SkillInfo.SetFireDir((short)angle);
            SkillInfo.SkillRot = new Rot(angle);
        }
    }
    /// <summary>
    /// Resolves the target, raises event 5 and derives the sweep interval and range. A targetDesc
    /// from the Target parameter wins; CurrentTargetID is used only when that gives null and the id
    /// is not negative.
    /// </summary>
    void InitParam(KBaseAction parent)
    {
        if (Model.Target.Filled())
        {
            SetParamValue(parent, Model.Target, out this.targetDesc);
        }
        int targetId = SkillInfo.CurrentTargetID;
        if (targetDesc == null
            && targetId >= 0)
        {
            targetDesc = KernalCache.Instance.EntitiesManager.FindEntityByID(targetId);
        }
        EventTiming(5);
        // CheckCount counts both ends of the sustain window, so it is divided into CheckCount - 1
        // gaps. Example: SustaninTime 2 with CheckCount 5 gives a check every 0.5. A CheckCount of
        // 1 means only the first scan, so no interval is divided.
        if (Model.CheckCount > 1)
        {
            mCheckTime = Model.SustaninTime / (Model.CheckCount - 1);
        }
        else
        {
            mCheckTime = Model.SustaninTime;
        }
        // Beam range; mLightSize starts at this full length until a sweep trims it.
        mMaxDistance = GetRange(Model.MaxDistance, Model.DistanceGetValue);
        this.mLightSize = mMaxDistance;
    }

    /// <summary>
    /// The start action, and with it the beam, runs only when the caster has a KAnim component;
    /// mFiring is set either way.
    /// </summary>
    protected override void Start(KBaseAction prevNode)
    {
        base.Start(prevNode);
        InitParam(prevNode);
        if (SkillInfo.Entity != null)
        {
            this.mAM = SkillInfo.Parent;
            if (SkillInfo.Entity.KAnim != null)
            {
                this.mAnimCtrl = SkillInfo.Entity.KAnim;
                if (Model.ForSummon)
                {
                    LookAtTarget();
                }
            }
        }
        SkillInfo.mFiring = true;
        if (this.mAnimCtrl != null)
        {
            // With no start animation configured, the sustain phase begins in the same frame.
            if (Model.StartAction.Filled())
            {
                PlayStartAction();
            }
            else
            {
                OnStarActionFinished();
            }
            if (Model.Lock_Caster)
            {
                LockTarget();
            }
        }
    }
    /// <summary>
    /// Locks only for skills whose record has fire_when_running equal to 1.
    /// </summary>
    void LockTarget()
    {
        if (SkillInfo.Record.fire_when_running == 1)
        {
            SkillInfo.LockTarget(this, mAnimCtrl);
        }
    }
    /// <summary>
    /// Schedules OnStarActionFinished after the start clip's length. The timer id is kept so
    /// OnBeforeReset can cancel it.
    /// </summary>
    void PlayStartAction()
    {
        if (this.mAnimCtrl != null)
        {
            LFixed aniLen = mAnimCtrl.GetAnimTime(Model.StartAction);
            mAnimCtrl.Decision.PlaySkillUp(Model.StartAction);
            mStartActionTO = SetTimeout(mOnStartActionFinshed, aniLen);
        }
    }
    Action<ITimerContext> mOnStartActionFinshed;
    /// <summary>
    /// Begins the sustain phase. Power is consumed here rather than in Start, so a reset during the
    /// start animation, which cancels this timer, spends none. It also sets mStartFrame and the
    /// first due time, mCurCheckTime = mCheckTime, which UpdateSelf measures from.
    /// </summary>
    void OnStarActionFinished(ITimerContext t = null)
    {
        if (this.mAnimCtrl == null)
        {
            return;
        }
        mHasFinishedStartAction = true;
        SkillInfo.ConsumePower();
        if (Model.SustainAction.Filled())
        {
            this.mAnimCtrl.Decision.PlaySkillUp(Model.SustainAction, Model.SustaninTime);
        }
        PlayAttackEffect();
        if (Model.LightBeamEffect.Filled())
        {
            MakeLightBeamEffect();
        }
        mStartFrame = FrameInfo.CurFrame;
        mCurCheckTime = mCheckTime;
    }
    /// <summary>
    /// Holds the start effect on the caster and releases it through a timer after the Duration
    /// configured in SkillEffectConfigDic. Reset also releases it if the timer has not run.
    /// </summary>
    void PlayAttackEffect()
    {
        int sAreaID = SkillInfo.Entity.Model.TeamID;
        if (Model.StartActionEffect.Filled())
        {
            mStartActionEffect = KCache.Factory.CreateSkillEntity(Model.StartActionEffect, null, SkillInfo.GetCasterSkinID, sAreaID, SkillInfo.Entity);
            mStartActionEffect.AttachTo(SkillInfo.Entity, Vec3.zero, Rot.identity, Model.StartActionEffectAttachPoint.ToInt(), (byte)KAttachMode.Hold);
            var schemaConfig = Model.SkillEffectConfigDic[Model.StartActionEffect];
            SetTimeout(mStartActionEffectEnd, schemaConfig.Duration);
        }
    }
    Action<ITimerContext> mStartActionEffectEnd;
    void OnStartActionEffectEnd(ITimerContext t = null)
    {
        ReleaseSkillEntity(ref mStartActionEffect);
    }

    /// <summary>
    /// 生成光束特效
    /// </summary>
    void MakeLightBeamEffect()
    {
        // With a Target parameter the effect is attached at both ends, the caster's body point and
        // the target. Otherwise it is held at the caster's fire point.
        int sAreaID = SkillInfo.Entity.Model.TeamID;
        mLightBeamEffect = KCache.Factory.CreateSkillEntity(Model.LightBeamEffect, null, SkillInfo.GetCasterSkinID, sAreaID, SkillInfo.Entity);
        if (Model.Target.Filled())
        {
            mLightBeamEffect.AttachTo(SkillInfo.Entity, Vec3.zero, Rot.identity, E_AttachPoint.BODY_6.ToInt(), 6);
            mLightBeamEffect.AttachTo2(targetDesc, 3);
        }
        else
        {
            mLightBeamEffect.AttachTo(SkillInfo.Entity, Vec3.zero, Rot.identity, E_AttachPoint.FIRE.ToInt(), (byte)KAttachMode.Hold);
        }

        // The base position must be set before the checker is placed, because the checker starts
        // at mLightStartPos with the skill rotation.
        SetLightBeamBasePos();
        mChecker = KCircleInfo.Get();
        mChecker.mLogicTransform.position = mLightStartPos;
        mChecker.mLogicTransform.rotation = mSkillRot;
        mChecker.mLogicTransform.Angle = mAngle;
        mChecker.radius = Model.LightBeamRadius;
        mChecker.CalculatePoints();

        // The first sweep runs at once rather than waiting for mCheckTime; mFirstTime is true only
        // during it.
        mFirstTime = true;
        this.temp_EntityList.Clear();
        KCache.Phys.ScaneR(mChecker, mStartPos, mEndPos, mOnScane, LFixed._01);
        this.temp_EntityList.Clear();
        mFirstTime = false;

        // Puts the checker back at the beam origin for later sweeps, then stretches the effect to
        // the length this sweep left in mLightSize.
        mChecker.mLogicTransform.position = mLightStartPos;
        ResetLightBeamView();
    }

    /// <summary>
    /// Spawns Model.HurtEffect at beam height, with its lifetime taken from X_SkillResConfig under
    /// the effect's sub-name. HitPos places it at the contact point, EntityPos at the entity's
    /// position, and Entity_Body_2 attaches it to the entity. The two entity modes do nothing for
    /// wall hits, which pass a null entity.
    /// </summary>
    void MakeHurtEffect(Vec3 hitPos, KernalEntity entity)
    {
        if (Model.HurtEffect.Filled())
        {
            string keyName = KCache.PathSubStrManager.GetSubName(Model.HurtEffect);
            var hurtEffectConfig = X_SkillResConfig.Data.map[keyName];
            hitPos.y.L = mLightStartPos.y.L;
            switch (Model.HurtEffectPos)
            {
                case LightBeamActionInfo.HurtEffectPosType.HitPos:
                    CreateAttachLocal(Model.HurtEffect, hurtEffectConfig.during.ToFix(), hitPos, Rot.identity, SkillInfo.GetCasterSkinID);
                    break;
                case LightBeamActionInfo.HurtEffectPosType.EntityPos:
                    if (entity != null)
                    {
                        CreateAttachLocal(Model.HurtEffect, hurtEffectConfig.during.ToFix(), entity.Transform.position, Rot.identity, SkillInfo.GetCasterSkinID);
                    }
                    break;
                case LightBeamActionInfo.HurtEffectPosType.Entity_Body_2:
                    if (entity != null)
                    {
                        CreateAttachHold(Model.HurtEffect, hurtEffectConfig.during.ToFix(), entity, E_AttachPoint.BODY_2.ToInt(), Vec3.zero, Rot.identity, SkillInfo.GetCasterSkinID);
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Stretches only the Z scale to mLightSize, so a beam blocked 4 units out is drawn 4 long.
    /// ForbidEffectStretch keeps the scale at one.
    /// </summary>
    void ResetLightBeamView()
    {
        if (mLightBeamEffect != null)
        {
            if (Model.ForbidEffectStretch)
            {
                mLightBeamEffect.Transform.localScale = Vec3.one;
            }
            else
            {
                mLightBeamEffect.Transform.localScale = new Vec3(LFixed.one, LFixed.one, this.mLightSize);
            }
        }
    }

    /// <summary>
    /// With a Target parameter the length is the distance to the target, not to the hit point. For
    /// example, a wall 3 away with the target 8 away still gives 8.
    /// </summary>
    void CalLightBeamSize(ref LFixed size, Vec3 startPos, Vec3 endPos)
    {
        if (Model.Target.Filled())
        {
            size = Vec3.Distance(ref this.targetDesc.Transform.position, ref startPos);
        }
        else
        {
            size = Vec3.Distance(ref endPos, ref startPos);
        }
    }
    Func<KPhys.ContentList, Vec3, bool> mOnScane;
    bool mFirstTime;
    /// <summary>
    /// Handles one batch of sweep contacts in list order, working on the clone that Clone returns
    /// and releasing it on every exit. Returns true when a contact blocks the beam: any teammate
    /// hit, an enemy shield or hero that cannot be penetrated, or a wall, edge or sunken tile when
    /// walls are not penetrable. A break inside the switch only skips the current contact.
    /// </summary>
    bool OnScane(KPhys.ContentList L, Vec3 hitPos)
    {
        KernalEntity se = SkillInfo.Entity;
        L = L.Clone();
        for (int i = 0, max = L.Count; i < max; ++i)
        {
            KPhys.Content item = L[i];
            KTrigger target = item.Target;
            if (target == null)
            {
                continue;
            }
            switch (target.Tag)
            {
                case E_TagI.ENTITY:
                case E_TagI.MOVE:
                    KernalEntity entity = target.Entity;
                    if (entity != null
                        && entity.CanBeAttacked
                        && entity.CheckIsActiveEntity(Model.FiltInvincible))
                    {
                        int entityId = entity.Model.ID;
                        // This entity was already handled in the current sweep.
                        if (temp_EntityList.Contains(entityId))
                        {
                            break;
                        }
                        temp_EntityList.Add(entityId);
                        // For teammates, shields are always ignored, the caster itself is skipped,
                        // and bosses and bastions need their own flags.
                        if (entity.Model.TeamID == SkillInfo.Parent.TeamID)
                        {
                            if (entity.EntityType == E_KernalEntityType.SHIELD)
                            {
                                break;
                            }
                            if (Model.LightBeamHitTeammate)
                            {
                                if (entity == se)
                                {
                                    break;
                                }
                                if (entity.EntityType == E_KernalEntityType.BOSS)
                                {
                                    if (!Model.LightBeamHitBoss)
                                    {
                                        break;
                                    }
                                }
                                else if (entity.EntityType == E_KernalEntityType.BASTION)
                                {
                                    if (!Model.LightBeamHitBastion)
                                    {
                                        break;
                                    }
                                }
                                // A teammate hit raises event 3 and always stops the beam.
                                HitEntityHandle(3, hitPos, entity);
                                L.Release(false);
                                return true;
                            }
                        }
                        else
                        {
                            if (Model.LightBeamHitEnemy)
                            {
                                if (entity.EntityType == E_KernalEntityType.BOSS)
                                {
                                    if (!Model.LightBeamHitBoss)
                                    {
                                        break;
                                    }
                                }
                                else if (entity.EntityType == E_KernalEntityType.BASTION)
                                {
                                    if (!Model.LightBeamHitBastion)
                                    {
                                        break;
                                    }
                                }
                                // Event 6 fires once per run, on the first enemy that is not a
                                // shield; mFirstHitHero is cleared in Reset.
                                if (entity.EntityType != E_KernalEntityType.SHIELD)
                                {
                                    if (!mFirstHitHero)
                                    {
                                        EventTiming(6);
                                        mFirstHitHero = true;
                                    }
                                }
                                HitEntityHandle(1, hitPos, entity);
                                // Only shields and heroes can block; enemies of other types let
                                // the beam pass on to later contacts.
                                if (entity.EntityType == E_KernalEntityType.SHIELD)
                                {
                                    if (!Model.IsPenetrateShield)
                                    {
                                        L.Release(false);
                                        return true;
                                    }
                                }
                                else if (entity.EntityType == E_KernalEntityType.HERO)
                                {
                                    if (!Model.IsPenetrateHero)
                                    {
                                        L.Release(false);
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                    break;
                case E_TagI.WALL:
                case E_TagI.EDGE:
                case E_TagI.SUNKEN:
                    if (Model.IsPenetrateWall == false)
                    {
                        // Blocking terrain trims the beam at the contact and spawns the hurt
                        // effect there with no entity.
                        hitPos.y = mLightStartPos.y;
                        CalLightBeamSize(ref mLightSize, this.mLightStartPos, hitPos);
                        MakeHurtEffect(hitPos, null);
                        L.Release(false);
                        return true;
                    }
                    break;
                default:
                    break;
            }
        }
        L.Release(false);
        return false;
    }

    /// <summary>
    /// Flattens the hit point to beam height and stores the entity for param id 3. It trims the
    /// beam for a blocking shield or hero and raises event hitTargetType, which is 1 for enemies
    /// and 3 for teammates. Finally it spawns the hurt effect and updates the hit record.
    /// </summary>
    void HitEntityHandle(int hitTargetType, Vec3 hitPos, KernalEntity desc)
    {
        hitPos.y = mLightStartPos.y;
        this.attack_targetDesc = desc;
        if (desc.EntityType == E_KernalEntityType.SHIELD && !Model.IsPenetrateShield)
        {
            CalLightBeamSize(ref mLightSize, this.mLightStartPos, hitPos);
        }
        if (desc.EntityType == E_KernalEntityType.HERO && !Model.IsPenetrateHero)
        {
            CalLightBeamSize(ref mLightSize, this.mLightStartPos, hitPos);
        }
        EventTiming(hitTargetType);
        MakeHurtEffect(hitPos, desc);
        RecordHitTargetMsg(desc);
    }

    /// <summary>
    /// The first hit takes a pooled record with a count of 1; later hits go through
    /// CheckAndResetCount.
    /// </summary>
    void RecordHitTargetMsg(KernalEntity info)
    {
        if (mHitRecord == null)
        {
            mHitRecord = KCache.PoolManager.KLightBeamHitRecord_Pool.Get();
            mHitRecord.TargetDesc = info;
            mHitRecord.HitCount = 1;
        }
        else
        {
            mHitRecord.CheckAndResetCount(info);
        }
    }

    /// <summary>
    /// Raises event 2 when AttachAttribute is enabled and the recorded HitCount equals CheckCount.
    /// It runs from Reset while the record still exists.
    /// </summary>
    void AttachAttribute()
    {
        if (Model.AttachAttribute
            && mHitRecord != null
            && mHitRecord.TargetDesc != null
            && mHitRecord.HitCount == Model.CheckCount)
        {
            EventTiming(2);
        }
    }

    /// <summary>
    /// Before the start action ends, this only re-aims and locks. Afterwards it ends on caster
    /// death, timeout or a FiltType buff, then advances elapsed time and sweeps when one is due.
    /// With SustaninTime 2 and CheckCount 5 the interval is 0.5. Sweeps run at 0 from
    /// MakeLightBeamEffect, then at 0.5, 1.0, 1.5 and 2.0. The last one falls on the same frame
    /// that sets mTimeOut, so the action finishes on the next update.
    /// </summary>
    protected override KActionResult UpdateSelf()
    {
        if (Model.ForSummon)
        {
            LookAtTarget();
        }
        if (Model.Lock_Caster)
        {
            LockTarget();
        }
        if (mHasFinishedStartAction)
        {
            if (mAM != null)
            {
                // A raw fixed-point HP of 0 or less counts as dead.
                if (mAM.HP.Current.L <= 0)
                {
                    FinishedHandle();
                    return KActionResult.FINISHED;
                }
            }

            if (mTimeOut)
            {
                FinishedHandle();
                return KActionResult.FINISHED;
            }

            var m = SkillInfo.Entity.Model;
            if (m.AllBuffs.ContainsAtLeastOne(FiltType))
            {
                // The default animation is restored only for a living caster.
                if (mAM.HP.Current.L > 0)
                {
                    mAnimCtrl.Decision.PlayDefault();
                }
                FinishedHandle();
                return KActionResult.FINISHED;
            }
            mSustaninTime = (FrameInfo.CurFrame - mStartFrame) * GameConfig.FTime;
            // Re-aims every frame so the sweep follows the caster and the target.
            SetLightBeamBasePos();
            if (mChecker != null && mCurCheckCount < Model.CheckCount && mSustaninTime >= mCurCheckTime)
            {
                mCurCheckCount++;
                // The next due time is a multiple of the interval counted from the start, so a
                // late frame does not push back later sweeps.
                mCurCheckTime = mCurCheckCount * mCheckTime;
                // The beam returns to full length before the sweep, which trims it again if it is
                // blocked.
                mLightSize = mMaxDistance;
                this.temp_EntityList.Clear();
                KCache.Phys.ScaneR(mChecker, mStartPos, mEndPos, mOnScane, LFixed._01);
                this.temp_EntityList.Clear();
                mChecker.mLogicTransform.position = mLightStartPos;
                ResetLightBeamView();
            }
            if (mSustaninTime >= Model.SustaninTime)
            {
                mTimeOut = true;
            }
        }
        return KActionResult.CONTINUE;
    }

    void CasterDeadHandle()
    {
        RemoveTimeout(mStartActionTO);
        mStartActionTO = -1;
    }

    /// <summary>
    /// Buff types that end the beam when any one of them is on the caster.
    /// </summary>
    private static readonly int[] FiltType = new int[] {
        22,
        84,
        25,
        37,
        34,
        57,
        50,
    };

    private bool mHasFinishedStartAction;
    private int mStartActionTO;
    /// <summary>
    /// Releases the beam effect and the checker when the beam ends. The start effect and the hit
    /// record are left to their timer and to Reset.
    /// </summary>
    void FinishedHandle()
    {
        ReleaseSkillEntity(ref mLightBeamEffect);
        if (mChecker != null)
        {
            mChecker.Release();
            mChecker = null;
        }
    }
}
}
