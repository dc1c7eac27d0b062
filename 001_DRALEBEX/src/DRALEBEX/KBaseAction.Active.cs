/*
 * Implements skill-action nodes for a node-driven skill system, covering flying and trailing
 * effects, a timed projectile, a marked-target damage buff, launching child actions, branching on
 * a flag, hiding a display part, and range and direction searches. Each class registers with a
 * KActionReflector under a type ID and label, and keeps a Model taken from its editor info. In
 * Start it reads inputs from the parent node through the SetParamValue helpers, and it ticks once
 * per frame in UpdateSelf until that returns FINISHED. It signals follow-up nodes with
 * EventTiming(n) and exposes outputs by numeric id through GetParentActionParam or
 * GetInstantActionParam. Reset clears per-run state and releases spawned entities so the node can
 * be run again.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    //飞向某人的特效
    public partial class KOpEffectFlyToTarget : KBaseAction
    {
        /// <summary>
        /// Editor-configured data for this node; OnEditorInfoChange reassigns it, so this field and
        /// the base EditorInfo refer to the same object.
        /// </summary>
        public EffectFlyToTargetInfo Model;
        KernalEntity mAttachEntity;
        KernalEntity mTargetEntity;
        KernalEntity mEffect;

        /// <summary>
        /// Starts with a default model and hands it to SetEditorInfo, so the node has usable
        /// settings before any editor data is applied.
        /// </summary>
        public KOpEffectFlyToTarget() { Model = new EffectFlyToTargetInfo(); SetEditorInfo(Model); }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpEffectFlyToTarget>(E_KActionType.KOpEffectFlyToTarget, "飞向某人的特效");
        }

        protected override void OnEditorInfoChange()
        {
            // The as cast keeps Model pointing at whatever EffectFlyToTargetInfo the editor now
            // supplies; a different info type would leave Model null.
            Model = this.EditorInfo as EffectFlyToTargetInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            // The start entity supplies the spawn position and the attach parent, and the target
            // entity is chased each frame in UpdateSelf and receives the disappear effect.
            SetParamValue(parent, Model.AttachEntity, out mAttachEntity);  //起始点
            SetParamValue(parent, Model.TargetEntity, out mTargetEntity);  //目标点

            if (Model.FlyEffect.Filled())
            {
                mEffect = KCache.Factory.CreateSkillEntity(Model.FlyEffect, SkillInfo.GetCasterSkinID, SkillInfo.Parent.TeamID, SkillInfo.Entity);
                // The position is copied before AttachTo, so the effect begins exactly at the
                // start entity even on the frame it is created.
                mEffect.Transform.position = mAttachEntity.Transform.position;
                mEffect.AttachTo(mAttachEntity, Vec3.zero, Rot.identity, (byte)Model.FlyAttachPoint, 4, false);
            }
            // Fires at launch, after mEffect exists, so nodes hung on timing 1 can read param id
            // 1, the effect's current position.
            EventTiming(1);
        }

        /// <summary>
        /// Output ids: 1 is the effect's current position and 2 is the target entity. Any other id
        /// returns an empty CommonActionParam.
        /// </summary>
        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam result = new CommonActionParam();

            switch (id)
            {
                case 1://特效本身位置
                    // Relies on CommonActionParam's implicit conversion from Vec3.
                    result = mEffect.Transform.position;
                    break;
                case 2://目标敌人
                    result.O = mTargetEntity;
                    break;
            }
            return result;
        }

        protected override KActionResult UpdateSelf()
        {
            // mEffect is created only when FlyEffect is filled, so with no effect the action
            // ends at once.
            if (mEffect == null)
            {
                return KActionResult.FINISHED;
            }
            Vec3 m1 = mEffect.Transform.position;
            Vec3 m2 = mTargetEntity.Transform.position;
      
            // Distance is measured again every frame from the effect to the target's current
            // position, so the effect homes in on a target that moves.
            LFixed dist = Vec3.Distance(m2, m1);
            // The step length for one frame is speed times frame time. For example, FlySpeed 10
            // with FTime 0.05 gives a step of 0.5.
            LFixed flySpeed = Model.FlySpeed * GameConfig.FTime;

            // Once the remaining distance fits within one step, the effect snaps onto the target
            // and the action ends. With a step of 0.5, a distance of 0.4 snaps and finishes.
            if (dist <= flySpeed)
            {
                mEffect.Transform.position = m2;
                return KActionResult.FINISHED;
            }
            else
            {
                // Because dist is greater than flySpeed here, the fraction flySpeed / dist lies
                // strictly between 0 and 1. With a step of 0.5 and dist 2, t is 0.25, so the
                // effect moves a quarter of the way, exactly one step.
                mEffect.Transform.position = Vec3.LerpXZ(ref m1, ref m2, flySpeed / dist);
            }

            return KActionResult.CONTINUE;
        }

        /// <summary>
        /// Runs when the node is torn down. It frees the flying effect and spawns the optional
        /// disappear effect on the target, then fires timing 2.
        /// </summary>
        protected override void OnBeforeReset()
        {
            base.OnBeforeReset();

            ReleaseSkillEntity(ref mEffect);
            if (Model.DisappearEffect.Filled())
            {
                SkillEffectConfig seConfig = null;
                // The disappear effect is spawned only when SkillEffectConfigDic has an entry,
                // because its lifetime comes from seConfig.Duration. Without an entry nothing
                // spawns, but timing 2 still fires.
                if (Model.SkillEffectConfigDic.TryGetValue(Model.DisappearEffect, out seConfig))
                {
                    CreateAttachLocal(Model.DisappearEffect, seConfig.Duration, mTargetEntity,
                        (byte)Model.DisappearAttachPoint, SkillInfo.GetCasterSkinID);
                }
            }
            EventTiming(2);
        }

        protected override void Reset()
        {
            base.Reset();

            // Drops the entity references so a later run starts clean. mEffect was already
            // released in OnBeforeReset.
            mAttachEntity = null;
            mTargetEntity = null;
            mEffect = null;
        }
    }

    //可以用于任意物体随着自身移动，生成在路径上的特效
    public partial class KOpEffectOnPath : KBaseAction
    {
        /// <summary>
        /// Trail settings, including effect name, Space, CheckRange, TotalTime, DisappearTime,
        /// CheckInterval and the hit filters.
        /// </summary>
        public EffectOnPathInfo Model;
        /// <summary>
        /// The owner's transform; the trail follows it.
        /// </summary>
        KLogicTransform mOwnerTransform;
        /// <summary>
        /// Seconds since Start. It keeps counting after creation stops so that old effects can
        /// still age out.
        /// </summary>
        LFixed mTotalTimer;
        /// <summary>
        /// Once set, no new effects are placed and the node only waits for the existing ones to
        /// disappear.
        /// </summary>
        bool mFinishCreate;
        /// <summary>
        /// A pending effect that follows the owner and is not yet part of the trail. It is null
        /// when none is pending.
        /// </summary>
        KernalEntity mDynamicEffect;
        /// <summary>
        /// Position of the most recently committed effect. DoCreate measures spacing from this
        /// point.
        /// </summary>
        Vec3 mLastEffectPosition;
        int mLastRotAngle;
        LFixed mCheckTimer;
        /// <summary>
        /// mEffectList and mCreateTime are parallel lists: index i holds an effect and the time it
        /// was committed. Entries are appended in time order, and DoDisappear depends on that
        /// ordering.
        /// </summary>
        List<KernalEntity> mEffectList = new List<KernalEntity>();
        List<LFixed> mCreateTime = new List<LFixed>();
        /// <summary>
        /// A grid of occupied cells covered by committed effects. It blocks overlapping placements
        /// and answers the hit tests in DoCheck.
        /// </summary>
        KernalPixelChecker mChecker = new KernalPixelChecker();

        /// <summary>
        /// The entity currently being examined in DoCheck, exposed as param id 1 so timing 1 and
        /// timing 2 listeners can see who touched the trail.
        /// </summary>
        KernalEntity mLastCheckEntity;

        public KOpEffectOnPath()
        {
            Model = new EffectOnPathInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector reflector)
        {
            // Registered with the literal type ID 3040 instead of an E_KActionType member.
            reflector.Regist<KOpEffectOnPath>(3040, "路径特效");
        }

        protected override void OnEditorInfoChange()
        {
            base.OnEditorInfoChange();
            Model = this.EditorInfo as EffectOnPathInfo;
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            mOwnerTransform = SkillInfo.Entity.Transform;
            // The checker is re-initialised here on each run, centred on the owner's starting
            // position; Reset does not clear it.
            mChecker.Init(mOwnerTransform.position, LFixed.one, Model.CheckRange);
            // The first effect is placed at the owner at once. If the checker rejects it, it stays
            // pending and DoCreate moves it or commits it later.
            mDynamicEffect = MakeEffect();
            if (AddEffect(mDynamicEffect))
            {
                mDynamicEffect = null;
            }
        }

        protected override KActionResult UpdateSelf()
        {
            // Advances every frame, including the fade-out phase, because expiry in DoDisappear
            // compares against this clock.
            mTotalTimer += GameConfig.FTime;
            if (!mFinishCreate)//消失的时候，不需要创建新特效
            {
                // Either the owner dying or TotalTime running out stops new placements; the two
                // tests are independent and both may set the flag.
                if (SkillInfo.Parent.HP.IsDead)//主人挂了
                {
                    mFinishCreate = true;
                }
                if (mTotalTimer > Model.TotalTime)//最大时间到了
                {
                    mFinishCreate = true;
                }
            }
            // With a positive DisappearTime the node stays alive until every effect has expired.
            // Otherwise it ends at once and Reset releases the remaining effects.
            if (mFinishCreate)
            {
                if (Model.DisappearTime > LFixed.kEpsilon)
                {
                    if (mEffectList.Count == 0)
                    {
                        return KActionResult.FINISHED;
                    }
                }
                else
                {
                    return KActionResult.FINISHED;
                }

            }

            // Expiry runs first so the grid cells of removed effects are freed before DoCreate
            // tests new placements. The hit check then runs against the updated trail.
            DoDisappear();
            DoCreate();
            DoCheck();

            return KActionResult.CONTINUE;
        }

        /// <summary>
        /// Because mCreateTime is in ascending order, the expired entries form a prefix. For
        /// example, times [0.1, 0.5, 1.2] at timer 2.0 with DisappearTime 1.0 give ages 1.9, 1.5
        /// and 0.8, so expiredCount is 2 and the loop stops at the third entry.
        /// </summary>
        void DoDisappear()
        {
            // A DisappearTime below epsilon means effects never expire on their own and last until
            // Reset.
            if (Model.DisappearTime < LFixed.kEpsilon) return;
            int expiredCount = 0;
            for (int i = 0, max = mCreateTime.Count; i < max; i++)
            {
                if (mTotalTimer - mCreateTime[i] > Model.DisappearTime)
                {
                    ++expiredCount;
                }
                else
                {
                    break;
                }
            }
            if(expiredCount > 0)
            {
                for (int i = 0; i < expiredCount; ++i)
                {
                    var e = mEffectList[i];
                    // The cells are cleared before the entity is released, while its position can
                    // still be read.
                    mChecker.RemovePixels(e.Transform.position);
                    ReleaseSkillEntity(ref e);
                }
                // Both lists drop the same prefix so their indices stay paired.
                mEffectList.RemoveRange(0, expiredCount);
                mCreateTime.RemoveRange(0, expiredCount);
            }
        }

        /// <summary>
        /// Builds an effect at the owner's current position and rotation with grass checking on.
        /// The caller decides whether to commit it or keep it pending.
        /// </summary>
        KernalEntity MakeEffect()
        {
            KernalEntity dynamicEffect = KCache.Factory.CreateSkillEntity(Model.Effect, SkillInfo.GetCasterSkinID, SkillInfo.Parent.TeamID, SkillInfo.Entity);
            dynamicEffect.SetUseGrassCheck(true);
            dynamicEffect.Transform.position = mOwnerTransform.position;
            dynamicEffect.Transform.rotation = mOwnerTransform.rotation;
            return dynamicEffect;
        }

        /// <summary>
        /// Commits the effect only when the checker reports the area around it, within CheckRange,
        /// as free. It then records the commit time and position and marks the cells. On false the
        /// effect stays with the caller and is not freed.
        /// </summary>
        private bool AddEffect(KernalEntity effect)
        {
            if (mChecker.CheckPixelsOff(effect.Transform.position, Model.CheckRange))
            {
                mEffectList.Add(effect);
                mCreateTime.Add(mTotalTimer);
                mLastRotAngle = effect.Transform.Angle;
                mLastEffectPosition = effect.Transform.position;
                mChecker.AddPixels(effect.Transform.position);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Spacing rule, with dis measured from the last committed effect to the owner. Using Space
        /// 1: at dis 0.6 the pending effect just follows the owner. At dis 1.3 the pending effect
        /// is committed where it last was and a new pending one starts. At dis 2.5, after a fast
        /// move, the pending effect is committed and another is also committed at the owner.
        /// </summary>
        void DoCreate()
        {
            if (mFinishCreate) return;
            LFixed dis = Vec3.Distance(mLastEffectPosition, mOwnerTransform.position);
            // If the owner has not moved away from the last committed effect, nothing changes this
            // frame.
            if (dis > LFixed.kEpsilon)
            {
                if (dis < Model.Space)
                {
                    if (mDynamicEffect == null)
                    {
                        mDynamicEffect = MakeEffect();
                    }
                    else
                    {
                        // Within Space the pending effect copies the owner's full transform, so it
                        // trails right behind until it is committed.
                        mDynamicEffect.Transform.CopyFrom(mOwnerTransform);
                    }
                }
                else
                {
                    // The pending effect is committed at the position it had last frame, which is
                    // up to Space away from the previous committed effect. If the checker rejects
                    // it, it stays pending.
                    if (mDynamicEffect != null && AddEffect(mDynamicEffect))
                    {
                        mDynamicEffect = null;
                    }
                    if (dis < Model.Space * 2)
                    {
                        //不用重新创建，保留上一个特效
                        if (mDynamicEffect == null)
                        {
                            mDynamicEffect = MakeEffect();
                        }
                    }
                    else
                    {
                        if (mDynamicEffect != null)
                        {
                            // Only the position moves here; unlike CopyFrom above, the rotation
                            // keeps whatever the pending effect had.
                            mDynamicEffect.Transform.position = mOwnerTransform.position;
                        }
                        else
                        {
                            mDynamicEffect = MakeEffect();
                        }
                        // Commits at the owner's position so a jump of two spacings or more still
                        // leaves an effect where the owner now stands.
                        if (AddEffect(mDynamicEffect))
                        {
                            mDynamicEffect = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hit test on a fixed cadence. An interval below epsilon turns checking off.
        /// </summary>
        void DoCheck()
        {
            if(Model.CheckInterval < LFixed.kEpsilon)
            {
                return;
            }
            mCheckTimer += GameConfig.FTime;
            if (mCheckTimer < Model.CheckInterval)
            {
                return;
            }
            // Subtracting the interval keeps any overshoot. For example, with interval 0.2 and
            // FTime 0.066, the fourth frame reaches 0.264, runs a check and carries 0.064 into the
            // next period.
            mCheckTimer -= Model.CheckInterval;

            // AliveList is a list of lists whose entries wrap an entity in .value. Null wrappers,
            // null entities, entities without HP and dead entities are all skipped.
            var aliveList = KEntityManager.Current.AliveList;
            for (int i = 0, imax = aliveList.Count; i < imax; ++i)
            {
                var fList = aliveList[i];
                for (int j = 0, jmax = fList.Count; j < jmax; ++j)
                {
                    var target = fList[j];
                    if (target == null)
                    {
                        continue;
                    }
                    mLastCheckEntity = fList[j].value;
                    if (mLastCheckEntity == null) continue;
                    if (mLastCheckEntity.Model.HP == null) continue;
                    if (mLastCheckEntity.Model.HP.IsDead) continue;
                    // Team filter: same-team entities need HitFriend and other teams need
                    // HitEnemy. In both branches summons also need HitSummon, heroes pass, and
                    // every other entity type is ignored.
                    if (mLastCheckEntity.Model.TeamID == SkillInfo.Parent.TeamID)
                    {
                        if (!Model.HitFriend)
                        {
                            continue;
                        }
                        if (mLastCheckEntity.EntityType == E_KernalEntityType.SUMMON)
                        {
                            if (!Model.HitSummon)
                            {
                                continue;
                            }
                        }
                        else if(mLastCheckEntity.EntityType != E_KernalEntityType.HERO)
                        {
                            continue;
                        }
                        // Friendly contact fires timing 1 and enemy contact fires timing 2, once
                        // per matching entity on each check. mLastCheckEntity is assigned before
                        // EventTiming, so param id 1 names that entity.
                        if (mChecker.CheckPixelsOn(mLastCheckEntity.Transform.position, LFixed.one))
                        {
                            EventTiming(1);
                        }
                    }
                    else
                    {
                        if (!Model.HitEnemy)
                        {
                            continue;
                        }
                        if (mLastCheckEntity.EntityType == E_KernalEntityType.SUMMON)
                        {
                            if (!Model.HitSummon)
                            {
                                continue;
                            }
                        }
                        else if (mLastCheckEntity.EntityType != E_KernalEntityType.HERO)
                        {
                            continue;
                        }
                        if (mChecker.CheckPixelsOn(mLastCheckEntity.Transform.position, LFixed.one))
                        {
                            EventTiming(2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only id 1 is defined, the last entity checked; other ids return an empty param.
        /// </summary>
        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam result = new CommonActionParam();
            switch (id)
            {
                case 1://碰撞的目标
                    result.O = mLastCheckEntity;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Releases every committed effect and any pending one, then clears both lists together.
        /// mChecker is not cleared here because Start re-initialises it.
        /// </summary>
        protected override void Reset()
        {
            mOwnerTransform = null;
            mFinishCreate = false;
            mTotalTimer = LFixed.zero;
            mCheckTimer = LFixed.zero;
            for (int i = 0, max = mEffectList.Count; i < max; ++i)
            {
                var e = mEffectList[i];
                // ReleaseSkillEntity takes a ref, so a local copy is passed and the list entries
                // themselves are dropped by Clear below.
                ReleaseSkillEntity(ref e);
            }
            mEffectList.Clear();
            mCreateTime.Clear();
            ReleaseSkillEntity(ref mDynamicEffect);
            mLastCheckEntity = null;
            base.Reset();
        }
    }

    //宝具-芥子纳须策略
    //飞行轨迹
    public partial class KOpEffectToTarget : KBaseAction
    {
        /// <summary>
        /// Projectile settings, including effect name, EndPos, EffectY, BulletSpeed, StayTime, card
        /// bonus, CheckRange and the tail effect to stop.
        /// </summary>
        public EffectToTargetActionInfo Model;
        KernalEntity mEffect;
        Vec3 endPos;
        /// <summary>
        /// Seconds since Start; it is compared against both mFlyDuringTime and mStayDuration.
        /// </summary>
        LFixed sumTime;
        /// <summary>
        /// Total life of the node, which is StayTime plus ExtTime when the caster holds the checked
        /// card.
        /// </summary>
        LFixed mStayDuration;
        /// <summary>
        /// Ensures the hit event and tail removal happen only once.
        /// </summary>
        bool mHasCalledTime1;
        bool mHasCard;
        /// <summary>
        /// Set by CheckCasterInRange; the node then finishes on its next update.
        /// </summary>
        bool mFinised;
        KernalEntity mSkillEntity;
        /// <summary>
        /// Flight time to the end point, computed by CalculateDuration.
        /// </summary>
        LFixed mFlyDuringTime;
        /// <summary>
        /// The height used as the flight's start point. It stays zero unless EffectY is filled.
        /// </summary>
        LFixed mMaxY;

        public KOpEffectToTarget()
        {
            Model = new EffectToTargetActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpEffectToTarget>(E_KActionType.KOpEffectToTarget, "有角度的弹道");
        }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as EffectToTargetActionInfo;
        }

        /// <summary>
        /// Output ids: 1 is the end position, 2 is the projectile entity and 3 is the constant
        /// Vec3.back. Other ids return an empty param.
        /// </summary>
        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam result = new CommonActionParam();
            switch (id)
            {
                case 1:
                    result = endPos;
                    break;
                case 2:
                    result.O = mEffect;
                    break;
                case 3:
                    result = Vec3.back;
                    break;
                default:
                    break;
            }
            return result;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            mHasCalledTime1 = false;
            mFinised = false;
            mHasCard = false;

            if (Model.EffectY.Filled())
            {
                SetParamValue_Fixed(parent, Model.EffectY, out mMaxY);
            }

            // With no end position configured, the projectile flies to the world origin.
            if (Model.EndPos.Filled2())
            {
                SetParamValue_Vec3(parent, Model.EndPos, out endPos);
            }
            else
            {
                endPos = Vec3.zero;
            }

            mSkillEntity = SkillInfo.Entity;
            mStayDuration = Model.StayTime;

            // A CheckCardId of 0 skips the card lookup. For example, StayTime 2 with ExtTime 1.5
            // and the card held gives a life of 3.5.
            if (Model.CheckCardId != 0)
            {
                mHasCard = mSkillEntity.Model.CardInfo.CheckHasCardByCardID(Model.CheckCardId);
                if (mHasCard)
                {
                    mStayDuration += Model.ExtTime;
                }
            }

            sumTime = LFixed.zero;
            // An empty Effect name falls back to a fixed placeholder resource so an entity is
            // always created.
            string effectName = string.IsNullOrEmpty(Model.Effect) ? "Empty_Skill_Res" : Model.Effect;

            mEffect = KCache.Factory.CreateSkillEntity(effectName, (string)null, SkillInfo.GetCasterSkinID, mSkillEntity.Model.TeamID, mSkillEntity, true, false, false, false, false);
            mEffect.SetUseGrassCheck(false);
            AttachInfo attachInfo = mEffect.AttachData;
            // The attach point is set to FIRE before the display controller is configured.
            attachInfo.SetAttachID(AttachPointConvertor.FIRE);
            int selfID = mSkillEntity.Model.ID;
            CalculateDuration(ref endPos);
            // The display side receives the owner ID, flight time and end point. UpdateSelf moves
            // nothing itself; it only compares sumTime with the durations.
            mEffect.KDisplay.SetTransCtrlData(selfID, mFlyDuringTime, endPos);
            // Fires at launch, after the projectile and its flight time are set up.
            EventTiming(4);
        }

        protected override void Reset()
        {
            base.Reset();
            mHasCalledTime1 = false;
            mFinised = false;
            endPos = Vec3.zero;
            sumTime = LFixed.zero;
            mStayDuration = LFixed.zero;
            mHasCard = false;

            if (mSkillEntity != null)
            {
                mSkillEntity = null;
            }

            ReleaseSkillEntity(ref mEffect);
            // Zeroes the raw fixed-point value, so a later run has height 0 unless EffectY is
            // filled.
            mMaxY.L = 0;
        }

        protected override void OnBeforeReset()
        {
        }

        /// <summary>
        /// The start point is the caster's position with y replaced by mMaxY, and the distance
        /// includes height. For example, a distance of 12 at BulletSpeed 6 gives a flight time of
        /// 2. A non-positive speed uses the constant LFixed._01 instead.
        /// </summary>
        void CalculateDuration(ref Vec3 t)
        {
            Vec3 s = SkillInfo.Entity.Transform.position;
            s.y = mMaxY;

            LFixed dis = Vec3.DistanceWithY(s, t);
            LFixed wingTime = LFixed._01;
            if (Model.BulletSpeed > LFixed.zero)
            {
                wingTime = dis / Model.BulletSpeed;
            }
            mFlyDuringTime = wingTime;
        }

        /// <summary>
        /// Order each frame: the one-time hit event when flight time is reached, then the stay
        /// timeout, then the range-triggered stop, then the range check itself. If mStayDuration is
        /// shorter than the flight time, the node finishes on timing 2 before timing 1 ever fires.
        /// </summary>
        protected override KActionResult UpdateSelf()
        {
            sumTime += GameConfig.FTime;
            if (sumTime >= mFlyDuringTime && !mHasCalledTime1)
            {
                //命中目标特效
                EventTiming(1);

                if (Model.RemoveTailEffect.Filled())
                {
                    KUserStatus us = SkillInfo.GetUserStatus();
                    // The tail effect is looked up among the user's running actions by name; a
                    // missing entry or one that is not a KBaseAction is skipped.
                    KBaseAction baseAction = us[Model.RemoveTailEffect] as KBaseAction;
                    if (baseAction != null)
                    {
                        baseAction.ForceStop();
                    }
                }
                mHasCalledTime1 = true;
            }

            // Reaching the stay duration fires timing 2 through FinishedHandle and ends the node.
            if (sumTime >= mStayDuration)
            {
                FinishedHandle();
                return KActionResult.FINISHED;
            }

            // A range hit from the previous frame ends the node here without timing 2, unless the
            // stay timeout above was reached first on this frame.
            if (mFinised)
            {
                return KActionResult.FINISHED;
            }

            // The range check needs both the card bonus and a completed flight. It can run on the
            // same frame as the hit, because mHasCalledTime1 was just set.
            if (mHasCalledTime1 && mHasCard)
            {
                CheckCasterInRange();
            }
            return base.UpdateSelf();
        }

        /// <summary>
        /// Compares the caster's distance to the end point with CheckRange, inclusive. On a match
        /// it fires timing 3 and marks the node to finish on its next update.
        /// </summary>
        void CheckCasterInRange()
        {
            Vec3 casterPos = SkillInfo.CasterEntity.Transform.position;
            Vec3 targetPos = endPos;

            //计算物体到目标点的距离

            LFixed dis = Vec3.Distance(targetPos, casterPos);
            if (Model.CheckRange >= dis)
            {
                mFinised = true;
                EventTiming(3);
            }
        }

        void FinishedHandle()
        {
            EventTiming(2);
        }
    }

    //宝具-芥子纳须策略
    //标记增伤
    public partial class KOpExAtkWhenMarked : KBaseAction
    {
        public ExAtkWhenMarkedActionInfo Model;
        KernalEntity mTargetEntity;
        /// <summary>
        /// The two callbacks are stored once in the constructor, so each AddBuff call reuses them
        /// instead of converting a method group into a new delegate.
        /// </summary>
        System.Action<KOpBuff> mAddBuff_BeforeStart;
        System.Action<KOpBuff> mAddBuff_BeforeStart2;

        public KOpExAtkWhenMarked()
        {
            Model = new ExAtkWhenMarkedActionInfo();
            SetEditorInfo(Model);
            mAddBuff_BeforeStart = AddBuff_BeforeStart;
            mAddBuff_BeforeStart2 = AddBuff_BeforeStart_Special;
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpExAtkWhenMarked>(E_KActionType.KOpExAtkWhenMarked, "技能原子");
        }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as ExAtkWhenMarkedActionInfo;
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            return default(CommonActionParam);
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            // Without a target parameter nothing is applied, and UpdateSelf still ends the node on
            // the first tick.
            if (Model.ParamTarget.Filled())
            {
                SetParamValue(parent, Model.ParamTarget, out mTargetEntity);
                bool hasSpecialBuff = false;
                KBuffData tmdata = mTargetEntity.Model.AllBuffs;
                // The target counts as marked when it already carries the buff TargetBuffID. That
                // decides which callback configures the new HurtBuffID buff.
                hasSpecialBuff = (tmdata.GetBuff(Model.TargetBuffID) != null);
                AddBuffToTarget(hasSpecialBuff);
            }
        }

        void AddBuffToTarget(bool hasSpecialBuff)
        {
            // The callback runs on the new buff before it starts. Both variants set the skill
            // info, and the marked variant also forces a custom value.
            System.Action<KOpBuff> act = hasSpecialBuff ? mAddBuff_BeforeStart2 : mAddBuff_BeforeStart;
            int buffId = Model.HurtBuffID;
            KActionRoot.Current.AddBuff(buffId, mTargetEntity, act);
        }
        void AddBuff_BeforeStart(KOpBuff buff)
        {
            buff.SetSkillInfo(SkillInfo);
        }

        /// <summary>
        /// The value comes from the buff table's instant_value scaled by 1 + ExtRatio and rounded.
        /// For example, 100 with ExtRatio 0.5 gives 150. If the table has no row, the value is 1.
        /// </summary>
        void AddBuff_BeforeStart_Special(KOpBuff buff)
        {
            buff.SetSkillInfo(SkillInfo);
            buff.IsUseTargetValue = true;
            int buffvalue = 1;
            Dictionary<int, TBL.X_Buff.Data.Values> datamap = TBL.X_Buff.Data.map;
            TBL.X_Buff.Data.Values buffdata = null;
            if (datamap.TryGetValue(Model.HurtBuffID, out buffdata))
            {
                buffvalue = (buffdata.instant_value * (1 + Model.ExtRatio)).round;
            }
            buff.TargetValue = buffvalue;
        }

        protected override void Reset()
        {
            base.Reset();
            mTargetEntity = null;
        }

        protected override void OnBeforeReset()
        {
        }

        /// <summary>
        /// All work happens in Start, so the node ends on its first update.
        /// </summary>
        protected override KActionResult UpdateSelf()
        {
            return KActionResult.FINISHED;
        }
    }

    //执行实现了IAction接口的函数
    public partial class KOpExecuteIAction : KInstantAction
    {
        public ExecuteIActionActionInfo Model;

        public KOpExecuteIAction()
        {
            Model = new ExecuteIActionActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpExecuteIAction>(E_KActionType.KOpExecuteIAction, "执行实现了IAction接口的函数");
        }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as ExecuteIActionActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            InitParam(parent);
        }

        /// <summary>
        /// Reads an IAction from the parent. When one is present, it calls InvokeStopAction and
        /// then fires timing 1. A null value fires nothing.
        /// </summary>
        void InitParam(KBaseAction parent)
        {
            IAction mActionTarget;
            SetParamValue(parent, Model.IActionTarget, out mActionTarget);
            if (mActionTarget != null)
            {
                mActionTarget.InvokeStopAction();
                EventTiming(1);
            }
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            return default(CommonActionParam);
        }
    }

    //执行子节点
    public partial class KOpExecuteSubActions : KBaseAction
    {
        public ExecuteSubActionsInfo Model;

        /// <summary>
        /// Index of the next child to launch from SubActionsList.
        /// </summary>
        int mCurrentIndex;
        /// <summary>
        /// In event mode, the number of trigger messages received so far, which caps how many
        /// children may have been launched.
        /// </summary>
        int mMaxIndex;
        EditorInfoNew mChildEditorInfo;
        /// <summary>
        /// Accumulated time; each launch consumes one DeltaTime from it.
        /// </summary>
        LFixed mTimer;
        /// <summary>
        /// Parent parameters captured at Start for the ids in ParentParamList.
        /// </summary>
        XDictionary<int, CommonActionParam> parentParams = new XDictionary<int, CommonActionParam>();

        public KOpExecuteSubActions()
        {
            Model = new ExecuteSubActionsInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpExecuteSubActions>(E_KActionType.KOpExecuteSubActions, "执行子节点");
        }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as ExecuteSubActionsInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            // Stores each listed parent parameter once, so duplicate ids are ignored.
            // GetParentActionParam returns these stored values ahead of the base lookup.
            for (int i = 0, max = Model.ParentParamList.Count; i < max; i++)
            {
                int id = Model.ParentParamList[i];
                if (!parentParams.ContainsKey(id))
                {
                    parentParams.Add(id, parent.GetParentActionParam(id));
                }
            }

            if (Model.UseRandom)
            {
                // Swaps each slot with a random index from i onward, shuffling
                // Model.SubActionsList in place. The list keeps that order in later runs, and
                // those runs start from it.
                for (int i = 0; i < Model.SubActionsList.Count; ++i)
                {
                    int rand = KCache.Random.Range(i, Model.SubActionsList.Count);
                    int r = Model.SubActionsList[i];
                    Model.SubActionsList[i] = Model.SubActionsList[rand];
                    Model.SubActionsList[rand] = r;
                }
            }
            mCurrentIndex = 0;
            mMaxIndex = 0;
            mTimer = LFixed.zero;
            if (Model.TriggerByEvent)//如果是监听触发，就去监听
            {
                // In event mode the node listens on the owner's notifier; Reset removes the
                // listener.
                SkillInfo.Entity.KNotifier.Regist("TRIGGER_SUB_ACTION", this);
            }
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam result;
            if (parentParams.TryGetValue(id, out result))
            {
                return result;
            }
            return base.GetParentActionParam(id);
        }

        protected override void Reset()
        {
            base.Reset();
            parentParams.Clear();
            mTimer = LFixed.zero;
            mCurrentIndex = 0;
            mMaxIndex = 0;
            if (Model.TriggerByEvent)//如果是监听触发，就移除监听
            {
                SkillInfo.Entity.KNotifier.Remove("TRIGGER_SUB_ACTION", this);
            }
        }

        /// <summary>
        /// A message counts only when its IntValue matches this node's SkillOrder, and each match
        /// allows one more child to launch.
        /// </summary>
        public override void OnMessage(ref EventArgumentsF e)
        {
            if (SkillOrder == (e.param as IntValue).value)
            {
                ++mMaxIndex;
            }
        }

        /// <summary>
        /// Launches as many children as the accumulated time allows. For example, with DeltaTime
        /// 0.1 and FTime 0.25, one frame launches two children and keeps 0.05. A DeltaTime of 0
        /// launches every allowed child at once.
        /// </summary>
        protected override KActionResult UpdateSelf()
        {
            if (mCurrentIndex < Model.SubActionsList.Count)
            {
                int max = Model.SubActionsList.Count;
                // In event mode the cap is the message count, and while mMaxIndex lags the node
                // waits with CONTINUE. The timer keeps running meanwhile, so the next message can
                // launch a child immediately.
                if (Model.TriggerByEvent && mMaxIndex <= Model.SubActionsList.Count)
                {
                    max = mMaxIndex;
                }
                mTimer += GameConfig.FTime;
                while (mCurrentIndex < max && mTimer >= Model.DeltaTime)
                {
                    mChildEditorInfo = Get_EditorInfoNew_By_ActionID(Model.SubActionsList[mCurrentIndex]);
                    StartBaseAction(mChildEditorInfo);
                    ++mCurrentIndex;
                    mTimer -= Model.DeltaTime;
                }
                return KActionResult.CONTINUE;
            }
            // Finishes only after every child in the list has been launched.
            return KActionResult.FINISHED;
        }
    }

    //破隐一击
    public partial class KOpExitHidingAttack : KInstantAction
    {
        public ExitHidingAttackInfo Model;
        LFixed mResult;
        public KOpExitHidingAttack() { Model = new ExitHidingAttackInfo(); SetEditorInfo(Model); }
        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpExitHidingAttack>(E_KActionType.KOpExitHidingAttack, "破隐一击");
        }
        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as ExitHidingAttackInfo;
        }
        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            bool parentParamValue = false;
            // Reads a bool from the parent and branches: true fires timing 1 and false fires
            // timing 2.
            SetParamValue_Bool(parent, Model.ParentParam, out parentParamValue);
            if (parentParamValue)
            {
                EventTiming(1);
            }
            else
            {
                EventTiming(2);
            }
        }
    }


    //隐藏鹰
    public partial class KOpFalconHide : KBaseAction
    {
        public FalconHideActionInfo Model;

        public KOpFalconHide()
        {
            Model = new FalconHideActionInfo();
            SetEditorInfo(Model);
            // The timer callback is stored once so SetTimeout reuses the same delegate.
            mShowFalcon = ShowFalcon;
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpFalconHide>(E_KActionType.KOpFalconHide, "KOpFalconHide阶段");
        }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as FalconHideActionInfo;
        }

        /// <summary>
        /// Set in Start so the hide below happens at most once per run.
        /// </summary>
        bool IsShow = false;

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            IsShow = true;
        }
        protected override void Reset()
        {
            base.Reset();
        }

        System.Action<ITimerContext> mShowFalcon;
        protected override KActionResult UpdateSelf()
        {
            // The first time SkillInfo.CD.Check() returns false, the display part IndexID is
            // hidden and a timer is set to show it again after 3. The node itself always returns
            // CONTINUE and never finishes on its own.
            if (IsShow && !SkillInfo.CD.Check())
            {
                IsShow = false;
                SkillInfo.Entity.KDisplay.DynamicShow(false, Model.IndexID);
                SetTimeout(mShowFalcon, Fix.ToFix(3));

            }
            return KActionResult.CONTINUE;
        }

        void ShowFalcon(ITimerContext ti)
        {
            SkillInfo.Entity.KDisplay.DynamicShow(true, Model.IndexID);
        }
    }

    //OpFindEntityInRange原子
    public partial class KOpFindEntityInRange : KInstantAction
    {
        public FindEntityInRangeActionInfo Model;
        KernalEntity mTempDesc;
        List<KernalEntity> mFindList = new List<KernalEntity>();

        public KOpFindEntityInRange()
        {
            Model = new FindEntityInRangeActionInfo(); 
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpFindEntityInRange>(E_KActionType.KOpFindEntityInRange, "OpFindEntityInRange原子");
        }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as FindEntityInRangeActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            Vec3 startPos = Vec3.zero;

            SetParamValue_Vec3(parent, Model.StartPos, out startPos);

            // The search radius is the range looked up by value and type, plus ExtraRange.
            LFixed searchRange = GetRange(Model.SearchRange, Model.SearchRangeType) + Model.ExtraRange;

            int myTeam = SkillInfo.Parent.TeamID;
            List<KernalEntity> list = KCache.EntitiesManager.GetAliveEntities();
            for (int i = 0, max = list.Count; i < max; ++i)
            {
                var kernalEntity = list[i];
                // Entries without a model or HP are skipped, so the checks below can read them
                // safely.
                if (kernalEntity == null || kernalEntity.Model == null || kernalEntity.Model.HP == null)
                {
                    continue;
                }
                KernalEntityModel uln = kernalEntity.Model;
                // Dead entities are included only when IsFindDead is set.
                if (uln.HP.IsDead && !Model.IsFindDead)
                {
                    continue;
                }
                bool findTarget = false;
                bool isEnemy = false;
                // Teammates need IsFindTeammate, and the caster is also dropped when IsExceptSelf
                // is set. Other teams need IsFindEnemy, which also marks them as enemies for the
                // hero branch.
                if (uln.TeamID == myTeam)
                {
                    if (Model.IsFindTeammate)
                    {
                        if (uln.ID == SkillInfo.CasterID)
                        {
                            if (!Model.IsExceptSelf)
                            {
                                findTarget = true;
                            }
                        }
                        else
                        {
                            findTarget = true;
                        }
                        isEnemy = false;
                    }
                }
                else
                {
                    if (Model.IsFindEnemy)
                    {
                        findTarget = true;
                        isEnemy = true;
                    }
                }
                if (findTarget)
                {
                    // Range is inclusive, measured from the parent-supplied start position.
                    if (!IsInRange(kernalEntity, startPos, searchRange))
                    {
                        continue;
                    }
                    // Assigned before the type switch, so param id 1 ends up holding the last
                    // in-range candidate, even one whose type flag was off.
                    mTempDesc = kernalEntity;
                    // Each entity type code is paired with its own flag and timing. Code 20 fires
                    // 1 for allies or 2 for enemies, 7 fires 4, 3 fires 3, 2 fires 6, 5 fires 5
                    // and 4 fires 7. Each match adds the entity to mFindList and fires once.
                    switch (kernalEntity.EntityType)
                    {
                        case 20:
                            if (Model.IsFindHero)
                            {
                                if (isEnemy)
                                {
                                    mFindList.Add(mTempDesc);
                                    EventTiming(2);
                                }
                                else
                                {
                                    mFindList.Add(mTempDesc);
                                    EventTiming(1);
                                }
                            }
                            break;
                        case 7:
                            //emFindSupplyEntityLogicType
                            if (Model.IsFindSupply)
                            {
                                mFindList.Add(mTempDesc);
                                EventTiming(4);
                            }
                            break;
                        case 3:
                            if (Model.IsFindBastion)
                            {
                                mFindList.Add(mTempDesc);
                                EventTiming(3);
                            }
                            break;
                        case 2:
                            if (Model.IsFindBoss)
                            {
                                //emFindAlien
                                mFindList.Add(mTempDesc);
                                EventTiming(6);
                            }
                            break;
                        case 5:
                            if (Model.IsFindSummon)
                            {
                                //emFindSummonEntityLogicType
                                mFindList.Add(mTempDesc);
                                EventTiming(5);
                            }
                            break;
                        case 4:
                            if (Model.IsFindCar)
                            {
                                //emFindCar
                                mFindList.Add(mTempDesc);
                                EventTiming(7);
                            }
                            break;
                    }
                }
            }

            // Timing 8 fires only when the list is empty. Timing 9 fires after every search, once
            // all the per-entity events have fired.
            if (mFindList.Count == 0)
            {
                EventTiming(8);
            }

            EventTiming(9);
        }
        bool IsInRange(KernalEntity target, Vec3 startPos, LFixed range)
        {
            Vec3 enemyPos = target.Transform.position;
            if (Vec3.Distance(enemyPos, startPos) <= range)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Output ids: 1 is the last candidate, 2 is the list instance itself, which Reset clears,
        /// and 3 is the match count.
        /// </summary>
        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam result = new CommonActionParam();
            switch (id)
            {
                case 1:
                    result.O = mTempDesc;
                    break;
                case 2:
                    result.O = mFindList;
                    break;
                case 3:
                    result = mFindList.Count;
                    break;
            }
            return result;
        }

        protected override void Reset()
        {
            base.Reset();
            // mFindList is cleared here rather than in Start.
            mFindList.Clear();
            mTempDesc = null;
        }
    }

    //寻找火焰蒙皮方向
    public partial class KOpFindFireDirection : KBaseAction
    {
        public FindFireDirectionActionInfo Model;
        /// <summary>
        /// The chosen direction, exposed as param id 1.
        /// </summary>
        Vec3 mResult;
        int mMyTeam;
        /// <summary>
        /// Enemy candidates gathered from the circle query.
        /// </summary>
        List<KernalEntity> mCacheList = new List<KernalEntity>();

        public KOpFindFireDirection()
        {
            Model = new FindFireDirectionActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpFindFireDirection>(E_KActionType.KOpFindFireDirection, "技能原子");
        }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as FindFireDirectionActionInfo;
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam result = new CommonActionParam();
            switch (id)
            {
                case 1:
                    result = mResult;
                    break;
                default:
                    break;
            }

            return result;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            // When FireRadius reaches MarginRadius, the configured fire direction is used
            // directly. Otherwise the nearest enemy inside CheckRadius sets the direction.
            if (SkillInfo.FireRadius >= Model.MarginRadius)
            {
                Rot tRot = new Rot((int)SkillInfo.mFireDir);
                mResult = tRot * Vec3.forward;
            }
            else
            {
                mMyTeam = SkillInfo.Parent.TeamID;
                mCacheList.Clear();
                // Get and Release bracket the physics query. kInfo is released only after
                // HandleResult has used the results.
                KCircleInfo kInfo = KCircleInfo.Get();
                kInfo.SetEntity(SkillInfo.Entity);
                kInfo.radius = Model.CheckRadius;
                KPhys.ContentList contentList = KPhys.Current.Check(kInfo);
                // With nothing found, FindNearestOne falls back to the facing direction.
                HandleResult(contentList);
                kInfo.Release();
            }
            // Fires on both branches, after mResult is set.
            EventTiming(1);
        }

        /// <summary>
        /// Contents without a circle or entity are skipped, and each remaining entity goes through
        /// the team and type filter.
        /// </summary>
        void HandleResult(KPhys.ContentList L)
        {
            for (int i = 0, max = L.Count; i < max; i++)
            {
                KPhys.Content content = L[i];
                if (content.circle != null)
                {
                    KernalEntity entity = content.circle.Entity;
                    if (entity == null) continue;

                    ProcessEachOne(entity);
                }
            }
            FindNearestOne();
        }

        /// <summary>
        /// Compares squared distances, so no square root is needed, and ties keep the earlier
        /// entity. For example, squared distances 9 and 4 pick the second entity, and the offset to
        /// it is normalised.
        /// </summary>
        void FindNearestOne()
        {
            List<KernalEntity> cacheList = mCacheList;
            if (cacheList.Count > 0)
            {
                Vec3 startPos = SkillInfo.Entity.Transform.position;//起点位置
                KernalEntity st = mCacheList[0];
                KernalEntity min = st;
                LFixed th = (st.Transform.position - startPos).fastSqrMagnitude;
                for (int i = 1, max = cacheList.Count; i < max; ++i)
                {
                    KernalEntity kDesc = mCacheList[i];
                    LFixed distance = (kDesc.Transform.position - startPos).fastSqrMagnitude;//距离
                    if (distance < th)
                    {
                        th = distance;
                        min = kDesc;
                    }
                }
                mResult = min.Transform.position - startPos;
                // An enemy standing on the caster gives a near-zero vector that cannot be
                // normalised, so the facing direction is used instead.
                if (mResult.fastMagnitude < LFixed.kEpsilon)
                {
                    CalculateFacingDir();
                }
                else
                {
                    mResult = mResult.normalized;
                }
            }
            else
            {
                CalculateFacingDir();
            }
        }
        /// <summary>
        /// Rotates forward by the owner's facing angle.
        /// </summary>
        void CalculateFacingDir()
        {
            Rot tTmpRot = new Rot(SkillInfo.Parent.AngleInfo.FaceAngle);
            mResult = tTmpRot * Vec3.forward;
        }
        /// <summary>
        /// Teammates are skipped. Type 20 is always kept, 5 only with CheckSummon and 2 only with
        /// CheckBoss, and all other types are ignored.
        /// </summary>
        void ProcessEachOne(KernalEntity entity)
        {
            byte bt = entity.EntityType;
            KernalEntityModel uln = entity.Model;
            int teamId = uln.TeamID;
            if (teamId == mMyTeam)
            {
                return;
            }

            switch (bt)
            {
                case 20:
                    mCacheList.Add(entity);
                    break;
                case 5:
                    if (!Model.CheckSummon)
                    {
                        return;
                    }
                    mCacheList.Add(entity);
                    break;
                case 2:
                    if (!Model.CheckBoss)
                    {
                        return;
                    }
                    mCacheList.Add(entity);
                    break;
                default:
                    break;
            }
        }

        protected override void Reset()
        {
            base.Reset();
            mMyTeam = 0;
            mCacheList.Clear();
        }

        protected override void OnBeforeReset()
        {
        }

        /// <summary>
        /// The direction is computed in Start, so the node ends on its first update.
        /// </summary>
        protected override KActionResult UpdateSelf()
        {
            return KActionResult.FINISHED;
        }
    }
}
