/*
 * Runs a circular range check for a skill action and raises events as entities enter and leave the
 * circle. Start resolves the centre, radius, check duration and display effect once. Each
 * UpdateSelf first asks ReturnActionResult whether to stop, then ages per-entity re-entry records
 * and, until the check time has passed, moves the circle and calls CheckTrigger. CheckTrigger
 * builds this tick's filtered set in mFront and compares it with last tick's mBack to get the
 * enter and exit lists; EnterHandler and ExitHandler turn these into OnSelfIn and OnSelfOut
 * events. mEnterDesc and mExitDesc hold the entity for the event being raised so
 * GetParentActionParam can return it to child actions.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KOpRangleChecker : KBaseAction
    {
        public RangleCheckerActionInfo Model;
        /// <summary>
        /// Key read from the user status in Start; KOpRangleCheckerExt reads the same key.
        /// </summary>
        public const string TalentChange = "TalentChange";

        public KOpRangleChecker()
        {
            Model = new RangleCheckerActionInfo();

            SetEditorInfo(Model);
        }

        /// <summary>
        /// Circle centre taken from Model.CircleCenter. A value of Vec3.zero means the caster's
        /// position at Start is used instead, so a real centre at the origin is also treated as the
        /// caster's position.
        /// </summary>
        public Vec3 CheckPos = Vec3.zero;
        private Vec3 mSkillCasterPos = Vec3.zero;
        private KLogicTransform mCasterLogicTrans;
        /// <summary>
        /// Circle used for the physics query. It exists only when the resolved radius is above
        /// kEpsilon, and ReturnActionResult finishes the action at once when it is null.
        /// </summary>
        private KCircleInfo mChecker;
        private KernalEntity mEnterDesc;
        private KernalEntity mExitDesc;
        private KernalEntityModel mCasterModel;
        private LFixed mCheckRange = LFixed.zero;
        private KernalEntity mRangeEntity;

        /// <summary>
        /// 和这个范围发生碰撞的目标的集合
        /// </summary>
        private XHashSet<KernalEntity> mFront = new XHashSet<KernalEntity>();

        /// <summary>
        /// Filtered set from the previous CheckTrigger. Comparing mFront against it gives the enter
        /// and exit lists.
        /// </summary>
        private XHashSet<KernalEntity> mBack = new XHashSet<KernalEntity>();
        private XList<KernalEntity> mEnterList = new XList<KernalEntity>(20);
        private XList<KernalEntity> mExitList = new XList<KernalEntity>(20);
        /// <summary>
        /// Entities that have had OnSelfIn and not yet OnSelfOut. FinishedHandle and OnBeforeReset
        /// walk this set to close out whatever is still inside.
        /// </summary>
        private XHashSet<KernalEntity> mTargets = new XHashSet<KernalEntity>();
        private KernalEntity mFollowTarget;
        /// <summary>
        /// Re-entry cooldowns, keyed by entity. While an entity has a record here, entering again
        /// is ignored. CheckerDicTick removes the record once its time runs out.
        /// </summary>
        private XDictionary<KernalEntity, RangeCheckerRecord> mCheckerDic = new XDictionary<KernalEntity, RangeCheckerRecord>();
        private XPool<RangeCheckerRecord> pool = new XPool<RangeCheckerRecord>();
        private bool mEffectFinished; //特效完成了吗
        private bool mHasFinishedCheckTime;
        private LFixed mElapsedTime = LFixed.zero;
        private LFixed mTotalCheckTime = LFixed.zero;
        /// <summary>
        /// Handle from SetTimeout for the effect-end callback. -1 means no timer is pending, and
        /// OnBeforeReset only removes the timer when the handle is 0 or higher.
        /// </summary>
        private int mEffectEndTimeOut = -1;
        private XList<KernalEntity> mRemoveCheckerRecord = new XList<KernalEntity>();

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpRangleChecker>(E_AtomType.AT_RANGLE_CHECKER,"KOpRangleChecker阶段");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as RangleCheckerActionInfo;
        }

        /// <summary>
        /// Returns values to child actions: 1 gives the entity that last entered, 2 the entity that
        /// last exited, and 3 the configured centre. Any other id returns an empty param.
        /// </summary>
        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam param = new CommonActionParam();
            switch (id)
            {
                case 1:
                    param.O = mEnterDesc;
                    break;
                case 2:
                    param.O = mExitDesc;
                    break;
                case 3:
                    // Assigns the Vec3 straight to the param, which relies on a conversion from
                    // Vec3 to CommonActionParam.
                    param = CheckPos;
                    break;
            }
            return param;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            // Caster position is captured once here. It is the fallback centre whenever CheckPos
            // stays zero.
            mSkillCasterPos = SkillInfo.Entity.Transform.position;
            if (Model.CircleCenter.Filled())
            {
                SetParamValue_Vec3(parent, Model.CircleCenter, out CheckPos);
            }

            if (Model.FollowTarget.Filled())
            {
                SetParamValue(parent, Model.FollowTarget, out mFollowTarget);
            }
            if (Model.RangeCardEffect.Filled())
            {
                if (Model.RangeCardIDList != null &&
                    Model.RangeCardIDList.Count > 0)
                {
                    // Each card overwrites mCheckRange, so only the last card ID in the list
                    // decides the radius. If the card effect is set but the list is empty, the
                    // radius stays zero, no circle is created, and the action finishes on its
                    // first update.
                    for (int i = 0, imax = Model.RangeCardIDList.Count;
                        i < imax;
                        i++)
                    {
                        var cardId = Model.RangeCardIDList[i];
                        mCheckRange = KCache.CardUtil.GetCardValue(cardId, SkillInfo.Entity,
                            Model.Range);
                    }
                }
            }
            else
            {
                mCheckRange = Model.Range;
            }

            // The talent value replaces the range from cards or Model.Range, but only when it is
            // non-zero.
            if (Model.TalentChange)
            {
                var us = SkillInfo.GetUserStatus();
                LFixed talent = us.TryGetFiexed(TalentChange);
                if (talent != LFixed.zero)
                {
                    mCheckRange = talent;
                }
            }

            mCasterModel = SkillInfo.Parent;
            mCasterLogicTrans = SkillInfo.Entity.Transform;
            // A radius of kEpsilon or less creates no circle.
            if (mCheckRange > LFixed.kEpsilon)
            {
                // 创建检测器
                mChecker = KCircleInfo.Get();
                mChecker.radius = mCheckRange;
                mChecker.mLogicTransform.position = CheckPos == Vec3.zero ? mSkillCasterPos : CheckPos;
                mChecker.CalculatePoints();
            }

            //如果检测时间为0 则是一瞬间检测
            if (Model.CheckTime <= LFixed.kEpsilon)
            {
                // A zero check time still gives one frame of checking. Elapsed time is added only
                // after CheckTrigger runs, so the first update sees 0 < FTime, checks once and
                // sets the elapsed time to FTime. The second update then reaches the time limit
                // and finishes.
                mTotalCheckTime = GameConfig.FTime;
            }
            else
            {
                mTotalCheckTime = Model.CheckTime;
            }

            ShowRangeEffect();
            ShowRedBlueCircle();
        }

        /// <summary>
        /// Spawns the optional visual for the range. It either attaches the visual to the follow
        /// target (or to the caster when there is none), or detaches it with an attach id of -1. It
        /// then places the visual at the circle centre. For a non-looping effect, it starts a
        /// timeout of the configured duration that sets mEffectFinished.
        /// </summary>
        private void ShowRangeEffect()
        {
            if (Model.RangeEffect.Filled())
            {
                mRangeEntity =
                    KCache.Factory.CreateSkillEntity(Model.RangeEffect, null, SkillInfo.GetCasterSkinID,
                        SkillInfo.Parent.TeamID, SkillInfo.Entity, true, Model.TeamCantSee, Model.SelfCantSee,
                        Model.EnemyCantSee);
                if (Model.NeedFrameUpdateOrigin)
                {
                    // The attachment follows the same entity whose position UpdateSelf copies into
                    // the circle each frame.
                    KernalEntity fe = mFollowTarget != null ? mFollowTarget : SkillInfo.Entity;
                    mRangeEntity.AttachTo(fe, Vec3.zero, Rot.identity, AttachPointConvertor.ToInt(E_AttachPoint.BODY_3), (byte)E_AttachType.Slot,
                        true);
                }
                else
                {
                    mRangeEntity.AttachData.SetAttachEntityID(-1);
                }
                if (mChecker != null)
                {
                    mRangeEntity.Transform.position = mChecker.mLogicTransform.position;
                }
                if (!Model.IsCirculationEffect) //如果是循环特效 则不计算完成事件
                {
                    //特效持续时间
                    var item = GetSkillResConfig(Model.RangeEffect);
                    // With no resource config the timeout is never set. mEffectFinished then stays
                    // false, which matters when Model.IsEffectEndFinished makes the action wait
                    // for the effect.
                    if (item != null)
                    {
                        mEffectEndTimeOut = SetTimeout(RangeEffectEnd, Fix.ToFix((item.during)));
                    }
                }
            }
        }

        /// <summary>
        /// Only does something when a range effect entity was created. Each Dont flag sets its
        /// circle radius to zero while the other keeps Model.RedBlueCircleSize.
        /// </summary>
        public void ShowRedBlueCircle()
        {
            if (Model.NeedRedBlueCircle && mRangeEntity != null)
            {
                LFixed redRange = Model.DontShowRedCircle ? LFixed.zero : Model.RedBlueCircleSize;
                LFixed blueRange = Model.DontShowBlueCircle ? LFixed.zero : Model.RedBlueCircleSize;
                mRangeEntity.KDisplay.SetRedCircleRange(redRange);
                mRangeEntity.KDisplay.SetBlueCircleRange(blueRange);
            }
        }

        private void RangeEffectEnd(ITimerContext t)
        {
            mEffectFinished = true;
        }

        /// <summary>
        /// Before reset, raises an event for each entity still in mTargets, with mExitDesc set to
        /// that entity. It then cancels any pending effect-end timeout so RangeEffectEnd cannot
        /// fire after reuse.
        /// </summary>
        protected override void OnBeforeReset()
        {
            if (mTargets != null && mTargets.Count > 0)
            {
                var dicList = mTargets.GetList();
                for (int i = 0, imax = dicList.Count; i < imax; i++)
                {
                    var desc = dicList[i];
                    if (desc == null)
                        continue;
                    mExitDesc = desc;
                    EventTiming((int)E_Timing.OnSelfFindFirstTarget, null);
                }
            }
            if (mEffectEndTimeOut >= 0)
            {
                RemoveTimeout(mEffectEndTimeOut);
                mEffectEndTimeOut = -1;
            }
        }

        /// <summary>
        /// Brings the pooled action back to its initial state. Cooldown records go back to the pool
        /// before the dictionary is cleared, so they can be reused by RangeCheckerRecord.Create.
        /// The circle is also released.
        /// </summary>
        protected override void Reset()
        {
            base.Reset();
            mFollowTarget = null;
            mCheckRange = LFixed.zero;
            mFront.Clear();
            mBack.Clear();
            mTargets.Clear();
            mEnterList.Clear();
            mExitList.Clear();
            mRemoveCheckerRecord.Clear();
            var dicList = mCheckerDic.GetList();
            for (int i = 0, imax = dicList.Count; i < imax; i++)
            {
                dicList[i].Value.Release(pool);
            }
            mCheckerDic.Clear();
            if (mChecker != null)
            {
                mChecker.Release();
                mChecker = null;
            }

            mCasterLogicTrans = null;
            mElapsedTime = LFixed.zero;
            mTotalCheckTime = LFixed.zero;
            CheckPos = Vec3.zero;
            ReleaseSkillEntity(ref mRangeEntity, true);
            mSkillCasterPos = Vec3.zero;
            mEffectFinished = false;
            mHasFinishedCheckTime = false;

        }


        protected override KActionResult UpdateSelf()
        {
            // Stop conditions are checked before any checking work, so a null circle or caster
            // returns FINISHED before mChecker is dereferenced below.
            KActionResult ret = ReturnActionResult();
            // A hero follow target that has died ends the action. FinishedHandle runs only if
            // ReturnActionResult has not already run it this tick and the check time has not
            // already passed, so exit events are not raised twice.
            if (mFollowTarget != null)
            {
                if (mFollowTarget.EntityType == (int) E_KernalEntityType.HERO)
                {
                    if (mFollowTarget.Model.HP.IsDead)
                    {
                        if (ret != KActionResult.FINISHED && !mHasFinishedCheckTime)
                        {
                            FinishedHandle();
                        }
                        ret = KActionResult.FINISHED;
                    }
                }

                
            }
            if (ret == KActionResult.FINISHED)
            {
                return ret;
            }

            // Cooldowns keep ticking even after the check time has passed, while the action waits
            // for its effect to end.
            CheckerDicTick();
            if (!mHasFinishedCheckTime)
            {
                // Moves the circle each frame to the follow target, or to the caster when there is
                // none.
                if (Model.NeedFrameUpdateOrigin)
                {
                    KLogicTransform logicTransform = mFollowTarget != null ? mFollowTarget.Transform : mCasterLogicTrans;
                    mChecker.mLogicTransform.position = logicTransform.position;
                }

                CheckTrigger();
                mElapsedTime += GameConfig.FTime;
            }
            return ret;
        }   

        /// <summary>
        /// Counts every cooldown record down by one frame. Expired records are released to the
        /// pool, and their keys are gathered and removed after the loop, so the list being iterated
        /// is not changed while the loop walks it.
        /// </summary>
        private void CheckerDicTick()
        {
            mRemoveCheckerRecord.Clear();
            if (mCheckerDic.Count > 0)
            {
                var dicList = mCheckerDic.GetList();

                for (int i = 0, imax = dicList.Count; i < imax; i++)
                {
                    var item = dicList[i];
                    var v = item.Value;
                    if (v.Tick())
                    {
                        item.Value.Release(pool);
                        mRemoveCheckerRecord.Add(item.Key);
                    }
                }
                if (mRemoveCheckerRecord.Count > 0)
                {
                    for (int i = 0, imax = mRemoveCheckerRecord.Count; i < imax; i++)
                    {
                        KernalEntity m = mRemoveCheckerRecord[i];
                        mCheckerDic.Remove(m);
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether the action ends this tick. Missing caster entity, missing caster model,
        /// caster death when Model.CasterDeadFinished is set, a missing circle, or any hit when
        /// Model.FinishWhenHitEntity is set all call FinishedHandle and finish.
        /// </summary>
        private KActionResult ReturnActionResult()
        {
            if (SkillInfo.Entity == null)
            {
                FinishedHandle();
                return KActionResult.FINISHED;
            }
            if (mCasterModel == null)
            {
                FinishedHandle();
                return KActionResult.FINISHED;
            }
            if (mCasterModel.HP != null)
            {
                if (mCasterModel.HP.IsDead && Model.CasterDeadFinished)//释放者死了就结束
                {
                    FinishedHandle();
                    return KActionResult.FINISHED;
                }
            }

            if (mChecker == null)
            {
                FinishedHandle();
                return KActionResult.FINISHED;
            }

            if (Model.FinishWhenHitEntity && mTargets.Count > 0)
            {
                FinishedHandle();
                return KActionResult.FINISHED;
            }


            // Once the check time has passed, FinishedHandle runs only on the first such tick,
            // guarded by mHasFinishedCheckTime. A looping effect finishes at once. A non-looping
            // effect finishes at once unless Model.IsEffectEndFinished is set, in which case it
            // returns CONTINUE until RangeEffectEnd sets mEffectFinished.
            if (mElapsedTime >= mTotalCheckTime) //检测时间到了
            {
                if (!mHasFinishedCheckTime)
                {
                    FinishedHandle();
                }
                mHasFinishedCheckTime = true;
                if (!Model.IsCirculationEffect) //如果是循环特效 则不计算完成事件
                {
                    if (!Model.IsEffectEndFinished)
                    {
                        return KActionResult.FINISHED;
                    }
                    if (mEffectFinished) //特效播放完成了真的可以完成
                    {
                        return KActionResult.FINISHED;
                    }
                }
                else
                {
                    return KActionResult.FINISHED;
                }


            }

            return KActionResult.CONTINUE;
        }

        /// <summary>
        /// Raises OnSelfOut for every entity still inside, setting mExitDesc before each one, then
        /// raises OnSelfAtomFinish. mTargets is not cleared here; Reset does that.
        /// </summary>
        private void FinishedHandle()
        {
            if (mTargets != null && mTargets.Count > 0)
            {
                var dicList = mTargets.GetList();
                for (int i = 0, imax = dicList.Count; i < imax; i++)
                {
                    var desc = dicList[i];
                    if (desc == null)
                        continue;
                    mExitDesc = desc;
                    EventTiming((int)E_Timing.OnSelfOut, null);
                }
            }

            EventTiming((int)E_Timing.OnSelfAtomFinish, null);
        }

        /// <summary>
        /// Queries physics with the circle and keeps only dynamic circle or rectangle triggers.
        /// Their entities must have an HP model and be alive, and must pass the team, caster and
        /// entity-type filters. The result is this tick's set in mFront.
        /// </summary>
        private void CheckTrigger()
        {
            KPhys phySystem = KPhys.Current;
            mChecker.CalculatePoints();
            KPhys.ContentList list = phySystem.Check(mChecker, null, false);
            mFront.Clear();
            for (int i = 0, imax = list.Count; i < imax; i++)
            {
                KPhys.Content content = list[i];
                if (content.triggerType == E_TriggerType.CIRCLE_DYNAMIC_IN ||
                    content.triggerType == E_TriggerType.RECT_DYNAMIC_IN)
                {
                    if (content.Target != null)
                    {
                        KernalEntity entity = content.Target.Entity;

                        if (entity != null)
                        {
                            KernalEntityModel entityModel = entity.Model;

                            if (entityModel != null)
                            {
                                if (entityModel.HP == null) continue;

                                if (entityModel.HP.IsDead)
                                {
                                    continue;
                                }

                                if (entityModel.TeamID == mCasterModel.TeamID && Model.IsExcludeTeammate)
                                {
                                    continue;
                                }
                                if (entityModel.TeamID != mCasterModel.TeamID && Model.IsExcludeEnemy)
                                {
                                    continue;
                                }
                                if (entity == SkillInfo.Entity && Model.IsExcludeCaster)
                                {
                                    continue;
                                }
                                if (entity.EntityType == (int)E_KernalEntityType.HERO && !Model.CheckHero)
                                {
                                    continue;
                                }
                                if (entity.EntityType == (int)E_KernalEntityType.SHIELD && !Model.CheckShield)
                                {
                                    continue;
                                }
                                if (entity.EntityType == (int)E_KernalEntityType.BOSS && !Model.CheckBoss)
                                {
                                    continue;
                                }
                                if (entity.EntityType == (int)E_KernalEntityType.BASTION && !Model.CheckBastion)
                                {
                                    continue;
                                }
                                if (entity.EntityType == (int)E_KernalEntityType.PAWN && !Model.CheckPawn)
                                {
                                    continue;
                                }
                                if (entity.EntityType == (int)E_KernalEntityType.SUMMON && !Model.CheckSummon)
                                {
                                    continue;
                                }
                                // With Model.IsOnlyCheckCaster set, only the caster itself can
                                // pass, whatever the other filters allow.
                                if (Model.IsOnlyCheckCaster && entity != SkillInfo.Entity)
                                {
                                    continue;
                                }

                                if (!mFront.Contains(entity))
                                {
                                    mFront.Add(entity);
                                }
                            }
                        }
                    }
                }
            }

            // The enter list and exit list come from comparing the previous set with the current
            // one. mFront is then copied into mBack so the next tick compares against this tick.
            mBack.GetAdded(mFront, mEnterList);
            mBack.GetRemoved(mFront, mExitList);
            mFront.CopyTo(mBack);
            if (mEnterList.Count > 0)
            {
                EnterHandler(mEnterList);
            }
            if (mExitList.Count > 0)
            {
                ExitHandler(mExitList);
            }
        }

        /// <summary>
        /// When Model.TargetCheckerTime is positive, an entering entity that still has a cooldown
        /// record is skipped entirely. Otherwise it gets a new record and, if it is not already a
        /// target, raises OnSelfIn. For example, with a cooldown of 0.5 and a frame time of 0.1,
        /// leaving and coming back within five ticks raises no new OnSelfIn.
        /// </summary>
        private void EnterHandler(List<KernalEntity> list)
        {
            for (int i = 0, imax = list.Count; i < imax; i++)
            {
                KernalEntity m = list[i];
                if (m == null)
                    continue;
                if (Model.TargetCheckerTime > LFixed.zero)
                {
                    if (mCheckerDic.ContainsKey(m))
                    {
                        continue;
                    }
                    else
                    {
                        mCheckerDic.Add(m, RangeCheckerRecord.Create(Model.TargetCheckerTime, pool));
                    }
                }
                
                if (!mTargets.Contains(m))
                {
                    HitEntity(m);
                    mTargets.Add(m);
                }
            }
        }

        /// <summary>
        /// Only entities that had an OnSelfIn raise OnSelfOut. Entities skipped because of their
        /// cooldown leave without an event.
        /// </summary>
        private void ExitHandler(List<KernalEntity> list)
        {
            for (int i = 0, imax = list.Count; i < imax; i++)
            {
                KernalEntity m = list[i];
                if (mTargets.Contains(m))
                {
                    OutEntity(m);
                    mTargets.Remove(m);
                }
            }
        }

        /// <summary>
        /// mExitDesc must be set before the event so that GetParentActionParam(2) returns this
        /// entity while it is handled.
        /// </summary>
        private void OutEntity(KernalEntity desc)
        {
            mExitDesc = desc;

            EventTiming((int)E_Timing.OnSelfOut, null);
        }

        /// <summary>
        /// mEnterDesc is set before the event so that GetParentActionParam(1) returns this entity.
        /// </summary>
        private void HitEntity(KernalEntity desc)
        {
            mEnterDesc = desc;

            EventTiming((int)E_Timing.OnSelfIn, null);
        }

        /// <summary>
        /// Pooled countdown for one entity's re-entry cooldown. Create takes an instance from the
        /// pool and sets the interval. Tick subtracts one frame and reports expiry at zero or
        /// below. Release zeroes the interval and returns the instance to the pool.
        /// </summary>
        public class RangeCheckerRecord
        {
            public LFixed mIntervalTime = LFixed.zero;
            public static RangeCheckerRecord Create(LFixed intervalTime, XPool<RangeCheckerRecord> pool)
            {
                var ret = pool.Get();
                ret.mIntervalTime = intervalTime;
                return ret;
            }

            public bool Tick()
            {
                mIntervalTime -= GameConfig.FTime;
                return mIntervalTime <= LFixed.zero;
            }

            public void Release(XPool<RangeCheckerRecord> pool)
            {
                mIntervalTime = LFixed.zero;
                pool.Put(this);
            }
        }
    }
}
