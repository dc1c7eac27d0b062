/*
 * Looks for a single target in a circle around the caster, at the start and then every configured
 * interval, and reports the result through timing events. Start sets the centre, radius and
 * duration, runs one CheckTrigger at once, and raises OnSelfFindFirstTarget or OnSelfNotFindTarget
 * depending on whether that first check hit something. CheckTrigger can instead act as an obstacle
 * test or an obstacle-and-grass test. Otherwise it filters entities, skips those already hit
 * unless told not to, and picks the closest one to the caster. mTargets remembers hit entities
 * across checks. mEnterDesc and targetPos hold the current pick for GetParentActionParam.
 */
namespace DRALEBEX
{
    public class KOpRangleCheckerExt : KBaseAction
    {
        public RangleCheckerExtActionInfo Model;

        public KOpRangleCheckerExt()
        {
            Model = new RangleCheckerExtActionInfo();

            SetEditorInfo(Model);
        }

        /// <summary>
        /// Set by the first successful HitEntity and never cleared until Reset. Start reads it to
        /// choose between the found and not-found events, and HitEntity reads it to keep raising
        /// OnSelfFindTarget after an empty check.
        /// </summary>
        private bool bFindFirstTarget = false;

        private Vec3 CheckPos = Vec3.zero;
        private Vec3 targetPos = Vec3.zero;
        private KLogicTransform mCasterLogicTrans;
        private KCircleInfo mChecker;
        private LFixed mCheckRange = LFixed.zero;
        KernalEntity mCaster;
        private KernalEntity mEnterDesc;
        private KernalEntityModel mCasterModel;

        /// <summary>
        /// Candidates from the current check only. They are cleared at the start of each
        /// CheckTrigger.
        /// </summary>
        KTargetList mMatchTargets = new KTargetList();
        /// <summary>
        /// Entities already picked by an earlier check. They are added only when
        /// Model.DontFilterCheckedTarget is false, and are then skipped by later checks.
        /// </summary>
        XHashSet<KernalEntity> mTargets = new XHashSet<KernalEntity>();

        private LFixed mElapsedTime = LFixed.zero;
        private LFixed mTotalCheckTime = LFixed.zero;
        private bool mHasFinishedCheckTime;

        /// <summary>
        /// Time since the last interval check. It is reset to zero after each check, and also at
        /// the end of Start, after the first check.
        /// </summary>
        private LFixed mIntervalCheckerTime = LFixed.zero;

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpRangleCheckerExt>(E_AtomType.AT_KRANGLE_CHECKER_EXT, "KOpRangleCheckerExt阶段");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as RangleCheckerExtActionInfo;
        }

        /// <summary>
        /// 1 gives the picked entity and 2 its position. 3 gives the centre: CheckPos, or the
        /// caster's current position if CheckPos is zero. 4 gives a rotation built from the unit
        /// direction from the target toward that centre. Other ids return an empty param.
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
                    param = targetPos;
                    break;
                case 3:
                    param = CheckPos == Vec3.zero ? mCasterLogicTrans.position : this.CheckPos;
                    break;
                case 4:
                    Vec3 originPos = CheckPos == Vec3.zero ? mCasterLogicTrans.position : this.CheckPos;
                    Vec3 dir = (originPos - targetPos).normalized;
                    param = new Rot(dir.x, dir.z);
                    break;
                    
                
            }
            return param;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            mCaster = SkillInfo.Entity;
            mCasterModel = mCaster.Model;
            mCasterLogicTrans = mCaster.Transform;


            // CheckPos is fixed to the caster's position at Start and is not moved later, even
            // when the circle follows the caster each frame.
            CheckPos = mCasterLogicTrans.position;

            if (Model.RangeCardEffect.Filled())
            {
                if (Model.RangeCardIDList != null &&
                    Model.RangeCardIDList.Count > 0)
                {
                    // Each card overwrites the range, so the last card in the list decides it. An
                    // empty list leaves the range at zero, so no circle is created and the action
                    // finishes on its first update.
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
            else if (Model.IsUseSkillRange)
            {
                mCheckRange = SkillInfo.GetFireRadius();
            }
            else
            {
                mCheckRange = Model.Range;
            }


            if (mCheckRange > LFixed.kEpsilon)
            {
                // 创建检测器
                mChecker = KCircleInfo.Get();
                mChecker.radius = mCheckRange;
                mChecker.mLogicTransform.position = CheckPos == Vec3.zero ? mCasterLogicTrans.position : CheckPos;
                mChecker.CalculatePoints();
            }

            //如果检测时间为0 则是一瞬间检测
            if (Model.CheckTime <= LFixed.kEpsilon)
            {
                mTotalCheckTime = GameConfig.FTime;
            }
            else
            {
                mTotalCheckTime = Model.CheckTime;
            }

            // Here the talent value replaces the check duration, not the radius as in
            // KOpRangleChecker.
            if (Model.TalentChange)
            {
                var us = SkillInfo.GetUserStatus();
                LFixed talent = us.TryGetFiexed(KOpRangleChecker.TalentChange);
                if (talent != LFixed.zero)
                {
                    mTotalCheckTime = talent;
                }
            }

           

            // The first check runs during Start, so the found/not-found event just below reflects
            // it.
            if (mChecker != null)
            {
                CheckTrigger();
            }

            if (bFindFirstTarget)
            {
                EventTiming((int)E_Timing.OnSelfFindFirstTarget, null);
            }
            else
            {
                EventTiming((int) E_Timing.OnSelfNotFindTarget, null);
            }
            mIntervalCheckerTime = LFixed.zero;
        }

        protected override void Reset()
        {
            base.Reset();
            mTargets.Clear();
            mMatchTargets.Clear();
            if (mChecker != null)
            {
                mChecker.Release();
                mChecker = null;
            }
            mCasterLogicTrans = null;
            mCheckRange = LFixed.zero;
            mElapsedTime = LFixed.zero;
            mTotalCheckTime = LFixed.zero;
            CheckPos = Vec3.zero;

            mCasterLogicTrans = null;
            mCaster = null;
            mChecker = null;
            mEnterDesc = null;
            mCasterModel = null;
            targetPos = Vec3.zero;
            mHasFinishedCheckTime = false;
            bFindFirstTarget = false;
        }




        protected override KActionResult UpdateSelf()
        {
            // Elapsed time is added before the stop test. With a zero check time, total time is
            // FTime, so the first update already reaches it and finishes after only the check made
            // in Start.
            mElapsedTime += GameConfig.FTime;

            KActionResult ret = ReturnActionResult();
            if (ret == KActionResult.FINISHED)
            {
                return ret;
            }

            if (!mHasFinishedCheckTime)
            {

                if (Model.NeedFrameUpdateOrigin)
                {
                    mChecker.mLogicTransform.position = mCasterLogicTrans.position;
                }

                mIntervalCheckerTime += GameConfig.FTime;
                // The comparison is strict. For example, with an interval of 0.2 and a frame time
                // of 0.1, the sums are 0.1, 0.2 and then 0.3, so a check runs every third update.
                if (mIntervalCheckerTime > Model.IntervalCheckerTime)
                {
                    CheckTrigger();
                    mIntervalCheckerTime = LFixed.zero;
                }
               
            }
            return ret;
        }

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
            // HP is dereferenced without a null check here, unlike in KOpRangleChecker.
            if (mCasterModel.HP.IsDead && Model.CasterDeadFinished) //释放者死了就结束
            {
                FinishedHandle();
                return KActionResult.FINISHED;
            }

            if (mChecker == null)
            {
                FinishedHandle();
                return KActionResult.FINISHED;
            }

            // Past the check time the action always finishes. FinishedHandle runs only once
            // because of mHasFinishedCheckTime.
            if (mElapsedTime >= mTotalCheckTime) //检测时间到了
            {
                if (!mHasFinishedCheckTime)
                {
                    FinishedHandle();
                }
                mHasFinishedCheckTime = true;
                return KActionResult.FINISHED;
            }

            return KActionResult.CONTINUE;
        }

        private void FinishedHandle()
        {
            EventTiming((int)E_Timing.OnSelfAtomFinish, null);
        }

        /// <summary>
        /// Always raises OnCheckerEnd first. In obstacle-and-grass mode, any grass hit raises
        /// OnCheckeObAndGrass and stops. In either obstacle mode, only the listed tags count: the
        /// first match raises its event and stops, other entries are skipped, and reaching the end
        /// raises the matching "none found" event. Otherwise live, visible, filtered entities
        /// become candidates and the closest is passed to HitEntity.
        /// </summary>
        private void CheckTrigger()
        {
            EventTiming((int) E_Timing.OnCheckerEnd, null);

            KPhys phySystem = KPhys.Current;
            mChecker.CalculatePoints();

            if (Model.JustCheckObstacleAndGrass)
            {
                KPhys.ContentList list1 = KCache.Phys.CheckGrass(mChecker);
                if (list1 != null && list1.Count > 0)
                {
                    EventTiming((int) E_Timing.OnCheckeObAndGrass, null);
                    return;
                }
            }

            KPhys.ContentList list = phySystem.Check(mChecker, null, false);
            bool bNew = false; //新目标
            KernalEntity oldTarget = null;
            mMatchTargets.Clear();
            for (int i = 0, imax = list.Count; i < imax; i++)
            {
                KPhys.Content content = list[i];
                if (Model.JustCheckObstacle)
                {
                    KTrigger trigger = content.Target;
                    switch (trigger.Tag)
                    {
                        case E_TagI.WALL:
                        case E_TagI.EDGE:
                        case E_TagI.OBSTACLE:
                        case E_TagI.SUNKEN:
                        case E_TagI.STONE:
                        case E_TagI.BUILDING:
                        case E_TagI.CLIFF:
                            EventTiming((int) E_Timing.OnCheckeOb, null);
                            return;
                        default:
                            continue;
                    }
                }
                if (Model.JustCheckObstacleAndGrass)
                {
                    KTrigger trigger = content.Target;
                    switch (trigger.Tag)
                    {
                        case E_TagI.WALL:
                        case E_TagI.EDGE:
                        case E_TagI.OBSTACLE:
                        case E_TagI.SUNKEN:
                        case E_TagI.GRASS:
                        case E_TagI.STONE:
                        case E_TagI.BUILDING:
                        case E_TagI.CLIFF:
                            EventTiming((int) E_Timing.OnCheckeObAndGrass, null);
                            return;
                        default:
                            continue;
                    }
                }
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
                                // Already-picked entities are skipped before any other filter. The
                                // last such entity seen is kept as oldTarget for the fallback at
                                // the end.
                                if (!Model.DontFilterCheckedTarget && mTargets.Contains(entity))
                                {
                                    oldTarget = entity;
                                    continue;
                                }
                                if (entityModel.HP == null) continue;

                                if (entityModel.HP.IsDead)
                                {
                                    continue;
                                }

                                // Entities hiding in grass are never picked.
                                if (entityModel.HideInfo != null && entityModel.HideInfo.IsHidingInGrass)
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
                                if (entity.EntityType == (int)E_KernalEntityType.SUPPLY && !Model.CheckSupply)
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

                                if (Model.IsOnlyCheckCaster && entity != SkillInfo.Entity)
                                {
                                    continue;
                                }

                                bNew = true;
                                AddMatchTarget(entity);
                            }
                        }
                    }
                }
            }

            if (Model.JustCheckObstacle)
            {
                EventTiming((int)E_Timing.OnNOCheckeOb, null); //没有障碍物
                return;
            }

            if (Model.JustCheckObstacleAndGrass)
            {
                EventTiming((int)E_Timing.OnNOCheckeObAndGrass, null); //没有障碍物和草
                return;
            }

            // GetSuitableEntity returns null when no candidate passed the filters. HitEntity
            // handles null.
            KernalEntity minDisEntity = GetSuitableEntity();
            HitEntity(minDisEntity);
            // The fallback runs after HitEntity has already raised its event. It only changes what
            // later GetParentActionParam calls read: the remembered old target and its current
            // position, provided it is still alive.
            if (!bNew && mTargets.Count > 0 && oldTarget != null && oldTarget.Model != null) //没有找到新目标 但是存在缓存目标时
            {
                KHpInfo hp = oldTarget.Model.HP;
                if (hp != null && !hp.IsDead)
                {
                    mEnterDesc = oldTarget;
                    targetPos = mEnterDesc.Transform.position;
                }
            }
        }

        /// <summary>
        /// Records the candidate with its distance from the caster's current position and its
        /// current HP. Entities without an HP model are not added.
        /// </summary>
        private void AddMatchTarget(KernalEntity entity)
        {
            if (entity != null && entity.Model != null)
            {
                KHpInfo hp = entity.Model.HP;
                if (hp != null )
                {
                    LFixed dis = Vec3.Distance(mCasterLogicTrans.position, entity.Transform.position);
                    mMatchTargets.Append(entity, dis, hp.Current);
                }
            }
        }

        private KernalEntity GetSuitableEntity()
        {
            return mMatchTargets.GetMinDis();
        }

        /// <summary>
        /// With a target, it updates the pick, remembers the target unless filtering is off, marks
        /// the first find and raises OnSelfFindTarget. With null, it still raises OnSelfFindTarget,
        /// keeping the previous mEnterDesc and targetPos, but only if something was found earlier.
        /// </summary>
        private void HitEntity(KernalEntity desc)
        {
            if (desc != null)
            {
                mEnterDesc = desc;

                targetPos = mEnterDesc.Transform.position;
                if (!Model.DontFilterCheckedTarget)
                {
                    mTargets.Add(desc);
                }
                if (!bFindFirstTarget)
                {
                    bFindFirstTarget = true;
                }
                EventTiming((int)E_Timing.OnSelfFindTarget, null);
            }
            else if (bFindFirstTarget)
            {
                EventTiming((int)E_Timing.OnSelfFindTarget, null);
            }
        }
    }
}
