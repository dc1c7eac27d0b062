/*
 * Runs a timed move of an entity: either the skill's own entity, or one read from a parameter that
 * is skipped when it is a summon, boss or pawn, immune to blocking, or invincible. Start settles
 * the target point, direction, duration and velocity. It can first clamp the target to where
 * physics allows, and it prepares a takeoff arc and a pooled collision circle. Each UpdateSelf
 * call advances the entity's hit circle by velocity times frame time, checks collisions, fires
 * event 4, and fires event 3 when time runs out. Reset puts the entity back on the ground,
 * restores its obstacle level and releases the pooled circle.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KOpHeroMove : KBaseAction
    {

        public HeroMoveActionInfo Model;

        // 位移目标对象...
        private KernalEntity mEntity;

        // 动画...
        private KAnimComponent mCtrl;

        // 碰撞检测...
        private KCircleInfo mChecker;

        /// <summary>
        /// The moving entity's movement component. It adjusts every step and holds the obstacle
        /// level that Reset restores.
        /// </summary>
        private KMoveComponent mMove;

        // 命中发生的点...
        private Vec3 mHitPoint;

        // 时间...
        private LFixed mTempTime;

        // 移动方向...
        private Vec3 mDir;

        // 移动速度...
        private Vec3 mVel;

        // 移动目标...
        private Vec3 mTargetPos;

        // 碰撞检测的缓存list
        private HashSet<KernalEntity> mTempDescList;

        // 碰撞检测探测圆心
        private KCircleInfo mCollisionChecker;

        // 最近一次碰撞到的单位
        private KernalEntity nearestDesc;

        // 每帧的位移量
        private Vec3 nearestDtpos;

        // 碰撞检测到的所有单位
        private List<KernalEntity> mCollisionDescList = new List<KernalEntity>();

        // 起飞
        private LFixed mStartHight;
        /// <summary>
        /// Coefficients of the takeoff height h(t) = A*t*t + B*t, with A = -4H/(T*T) and B = 4H/T.
        /// The height is 0 at the start and at time T and peaks at H halfway; with H 2 and T 1, A
        /// is -8, B is 8 and h(0.5) is 2.
        /// </summary>
        private LFixed mHigthFuncA;
        private LFixed mHightFuncB;

        /// <summary>
        /// Duration of the move, from the model or a filled parameter. It sets both the velocity
        /// and the takeoff arc.
        /// </summary>
        private LFixed ContinueTime;

        /// <summary>
        /// Set when the entity is filtered out or dies. UpdateSelf then finishes on its next call
        /// without firing event 3.
        /// </summary>
        private bool mFinished;

        private System.Func<Vec3, bool> mOnScane;

        public KOpHeroMove()
        {
            Model = new HeroMoveActionInfo();
            SetEditorInfo(Model);
        }


        static public void SetUp(KActionReflector R)
        {
            R.Regist<KOpHeroMove>(E_KActionType.KOpHeroMove, "英雄位移阶段");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as HeroMoveActionInfo;
        }

        /// <summary>
        /// True means the move must not run. That covers no entity, a summon, boss or pawn,
        /// immunity to the block buff type, missing model or trigger info, an invincible buff, or
        /// an invincible state. Only entities read from TargetEntity are checked; the skill's own
        /// entity is never filtered.
        /// </summary>
        private bool HasFilterCondition()
        {
            if (mEntity == null)
                return true;

            switch (mEntity.EntityType)
            {
                case E_KernalEntityType.SUMMON:
                case E_KernalEntityType.BOSS:
                case E_KernalEntityType.PAWN:
                    return true;
            }

            // 免疫
            if (KOpBuff.BuffImmune.CanImmuneBuffType(mEntity, E_BuffType.kBuffTypeBlock))
                return true;

            var mModel = mEntity.Model;
            if (mModel == null)
                return true;

            var mData = mModel.TriggerInfo;
            if (mData == null)
                return true;

            // 判断无敌...
            if (mModel.AllBuffs.HasBuffType(E_BuffType.INVINCIBLE))
                return true;
            if (mModel.AllBuffs.IsImmune(E_BuffType.kBuffTypeBlock))
                return true;

            var mState = mModel.EntityStateInfo;
            if (mState.Invincible || mState.InvincibleHit)
                return true;

            return false;
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);

            CollisionTimes = 0;
            if (Model.TargetEntity.Filled())
            {
                SetParamValue(prevNode, Model.TargetEntity, out mEntity);

                if(HasFilterCondition())
                {
                    // The action then ends on its first update without moving and without event 8.
                    mFinished = true;
                    return;
                }
            }
            else
            {
                mEntity = SkillInfo.Entity;
            }

            // mTargetPos is only overwritten when MoveTarget is filled.
            InitParam(prevNode);

            // 开始位移~
            EventTiming(8);

            var model = mEntity.Model;
            mCtrl = mEntity.KAnim;
            mChecker = model.TriggerInfo.mHitCircleInfo;
            mMove = mEntity.KMove;

            // This branch tests a temporary circle at the target point, facing the fire direction,
            // against cliffs and obstacles before the move starts.
            if (Model.NotUseAdjustMove)
            {
                var mCVO = KCircleInfo.Get();
                mCVO.mLogicTransform.CopyFrom(mChecker.mLogicTransform);
                mCVO.mLogicTransform.Angle = SkillInfo.mFireDir;
                mCVO.radius = mChecker.radius;
                mCVO.SetEntity(mEntity);

                var selfPos = mCVO.mLogicTransform.position;

                // 先检查目标位置是否可达.
                mCVO.mLogicTransform.position = mTargetPos;
                mCVO.CalculatePoints();

                var mPhys = KCache.Phys;
                var spInfo = model.SpeedData;
                var mIsGround = true;
                var mCliff = true;

                if(spInfo != null)
                {
                    // FlyStatus 1 marks a flyer, which skips the cliff test.
                    if (spInfo.FlyStatus == 1)
                        mIsGround = false;
                }

                if (mIsGround)
                    mCliff = mPhys.CheckCliff(mCVO) == null;

                var mCheckList = mPhys.CheckMove(mCVO);

                // On a cliff or obstacle hit, the circle goes back to the current position and the
                // target becomes the point ScaneMove returns for the path from there.
                if (!mCliff || mCheckList.Count != 0)
                {
                    mCVO.mLogicTransform.position = selfPos;
                    mTargetPos = mPhys.ScaneMove(mCVO, selfPos, mTargetPos, model, LFixed._02, mIsGround);
                }

                // Reset sets the obstacle level back to NONE for this branch.
                if (mMove != null)
                    mMove.SetObstacleLevel(KPhys.ObstacleLevel.SUNKEN);
            }

            // Without MoveDir, the direction comes straight from the skill's target x and z, with
            // no normalisation here.
            if (!Model.MoveDir.Filled())
            {
                var x = SkillInfo.TargetX;
                var z = SkillInfo.TargetZ;
                mDir = new Vec3(x, 0, z);
            }
            else
            {
                SetParamValue_Vec3(prevNode, Model.MoveDir, out mDir);
                mDir.NormalizeWithoutY();
            }

            if(Model.ReserveDir)
            {
                Rot mRot = new Rot(mDir.x, mDir.z);
                mDir = mRot * Vec3.back;
            }

            ContinueTime = Model.ContinueTime;

            if (Model.ContinueTimeParam.Filled())
                SetParamValue_Fixed(prevNode, Model.ContinueTimeParam, out ContinueTime);

            // Speed is distance over duration, so the move spans the gap in ContinueTime. A
            // distance of 6 over 2 gives a speed of 3.
            if (Model.UseTargetPos)
            {
                var p1 = mChecker.mLogicTransform.position;
                var dis = Vec3.Distance(p1, mTargetPos);
                var spd = dis / ContinueTime;
                mVel = mDir * spd;
            }
            else
            {
                LFixed spd = Fix.ToFix(Model.MoveSpeed);

                if(Model.MoveSpeedCardEffectIDL != null && Model.MoveSpeedCardEffectIDL.Count >0)
                {
                    var list = Model.MoveSpeedCardEffectIDL;
                    for(int i = 0, count = list.Count; i < count; i++)
                    {
                        var id = list[i];
                        // Each card effect takes the previous result as its base, so they apply in
                        // list order.
                        spd = KCache.CardUtil.GetCardValue(id, mEntity, spd);
                    }
                }

                mVel = mDir * spd;
                // The target becomes the end of the full-duration move. Speed 10 for 0.5 puts it 5
                // units along the direction.
                mTargetPos = mEntity.Transform.position + (mVel * ContinueTime);
            }


            // 是否眩晕
            if(mEntity != null && mEntity.Model.AllBuffs.HasBuffType(E_BuffType.DIZZ))
            {
                mVel = Vec3.zero;
            }

            if (Model.CollisionDetection)
            {
                if (mTempDescList == null)
                    mTempDescList = new HashSet<KernalEntity>();
                if (mCollisionDescList == null)
                    mCollisionDescList = new List<KernalEntity>();
                // Pooled circle; Reset releases it.
                mCollisionChecker = KCircleInfo.Get();
            }

            if(Model.Takeoff)
            {
                var p = mEntity.Transform.position;
                // Ground height at the start point is the base that the arc height is added to.
                mStartHight = KernalCache.Instance.Scene.mMapHypsogramInfo.GetHeight(p.x, p.z);
                mHigthFuncA = -(Fix.ToFix(4) * Model.TakeoffHight / (ContinueTime * ContinueTime));
                mHightFuncB = Fix.ToFix(4) * Model.TakeoffHight / (ContinueTime);
            }
        }

        private void InitParam(KBaseAction parent)
        {
            if (Model.MoveTarget.Filled())
                SetParamValue_Vec3(parent, Model.MoveTarget, out mTargetPos);
        }

        protected override void Reset()
        {
            base.Reset();
            
            mFinished = false;

            // A takeoff move can end mid-air, so the entity is set back onto the ground height
            // under it.
            if(Model.Takeoff && mEntity != null)
            {
                var pos = mEntity.Transform.position;
                pos.y = KernalCache.Instance.Scene.mMapHypsogramInfo.GetHeight(pos.x, pos.z);
                mEntity.Transform.position = pos;
            }

            if(mMove != null)
            {
                if(Model.NotUseAdjustMove)
                    mMove.SetObstacleLevel(KPhys.ObstacleLevel.NONE);

                mMove.GetOutOfBarrier();
                mMove = null;
            }

            mCtrl = null;
            mEntity = null;
            mChecker = null;
            mTempTime = LFixed.zero; 

            if(mTempDescList != null)
                mTempDescList.Clear();

            if(mCollisionDescList != null)
                mCollisionDescList.Clear();

            if (mCollisionChecker != null)
            {
                mCollisionChecker.Release();
                mCollisionChecker = null;
            }

            nearestDesc = null;
            CollisionTimes = 0;
        }

        protected override void OnBeforeReset()
        {
            // Event 5 marks a move that ended without any collision.
            if(CollisionTimes == 0)
                EventTiming(OpTimeEvent.Event5);
        }

        protected override void OnForeceStop()
        {
            EventTiming(OpTimeEvent.Event7);
        }

        protected override KActionResult UpdateSelf()
        {
            if (mFinished)
                return KActionResult.FINISHED;

            // Time advances before the step. With ContinueTime 1 and a frame time of 0.25, the
            // first four calls each move and fire event 4, and the fifth fires event 3 and
            // finishes.
            if (mTempTime < ContinueTime)
            {
                mTempTime += GameConfig.FTime;
                nearestDtpos = mVel * GameConfig.FTime;
                var pos1 = mChecker.mLogicTransform.position;
                var pos2 = pos1 + nearestDtpos;

                // AdjustMovePos can change pos2, so the circle takes the adjusted position, not
                // the raw one.
                mMove.AdjustMovePos(ref pos1, ref pos2);

                mChecker.mLogicTransform.position = pos2;
                
                if (Model.CollisionDetection)
                {
                    // A true result, whether from the cap or a wall, only ends the move when
                    // StopWhenMaxCollision is set. Otherwise moving goes on.
                    if (CollisionDetection() && Model.StopWhenMaxCollision)
                    {
                        EventTiming(OpTimeEvent.Event3);
                        return KActionResult.FINISHED;
                    }
                }

                // A feign-dead entity keeps moving. A dead one completes this frame and stops on
                // the next.
                if(mEntity.Model.HP.IsDead && !mEntity.Model.HP.FeignDead)
                {
                    mFinished = true;
                }
                
                EventTiming(OpTimeEvent.Event4);
            }
            else
            {
                EventTiming(OpTimeEvent.Event3);
                return KActionResult.FINISHED;
            }

            if (Model.Takeoff)
            {
                // Uses the already advanced time, so the first frame is already above the start
                // height.
                var h = mHigthFuncA * mTempTime * mTempTime + mHightFuncB * mTempTime;
                var p = mEntity.Transform.position;
                p.y = h + mStartHight;
                mEntity.Transform.position = p;
            }


            // Both the move and fire angles follow the velocity direction every frame.
            if (Model.SetMoveAngle)
            {
                var mInfo = SkillInfo.Parent.AngleInfo;
                var mV = mVel.normalized;
                var dd = Vec3.CalAngle2(ref mV);

                mInfo.SetMoveAngle(dd);
                mInfo.SetFireAngle(dd);
            }

            return KActionResult.CONTINUE;
        }

        private int CollisionTimes = 0;
        private bool CollisionDetection()
        {
            // 碰撞是否达到上限...
            if (Model.MaxCollisionTimes > 0 && CollisionTimes >= Model.MaxCollisionTimes)
                return true;
            
            mCollisionChecker.mLogicTransform.CopyFrom(mChecker.mLogicTransform);
            mCollisionChecker.radius = Model.DetectionRange;
            mCollisionChecker.CalculatePoints();

            var mLogic = KCache.Phys;
            // The loop works on a clone of the physics result.
            var mClone = mLogic.Check(mCollisionChecker).Clone();
            var mHasBarrier = false;

            for(int i = 0, cnt = mClone.Count; i < cnt; i++)
            {
                var c = mClone[i];
                var t = c.Target;
                if(t != null)
                {
                    switch (t.Tag)
                    {
                        case E_TagI.WALL:
                        case E_TagI.OBSTACLE:
                        case E_TagI.SUNKEN:
                            mHasBarrier = true;
                            break;
                        case E_TagI.ENTITY:
                            {
                                var desc = t.Entity;

                                if (desc == null)
                                    continue;

                                if (desc == mEntity)
                                    continue;

                                if (mTempDescList.Contains(desc))
                                    continue;

                                // The entity is recorded before the activity, hero and team
                                // filters. One rejected once is not reconsidered during this move,
                                // and each accepted entity counts as one collision.
                                mTempDescList.Add(desc);
                                if (!desc.IsActiveEntity)
                                    continue;

                                if (Model.OnlyCollisionHero && desc.EntityType != E_KernalEntityType.HERO)
                                    continue;

                                if (desc != null && desc.CanBeAttacked)
                                {
                                    // Teammates fire event 1 and enemies event 2. Either kind adds
                                    // a collision and becomes nearestDesc.
                                    if (desc.Model.TeamID == mEntity.Model.TeamID)
                                    {
                                        if (Model.OnlyCollisionEnemy)
                                            continue;

                                        nearestDesc = desc;
                                        mCollisionDescList.Add(nearestDesc);
                                        EventTiming(OpTimeEvent.Event1);
                                        CollisionTimes++;
                                    }

                                    if (desc.Model.TeamID != mEntity.Model.TeamID)
                                    {
                                        if (Model.OnlyCollisionFriend)
                                            continue;

                                        nearestDesc = desc;
                                        mCollisionDescList.Add(nearestDesc);
                                        EventTiming(OpTimeEvent.Event2);
                                        CollisionTimes++;
                                    }
                                }
                            }
                            break;
                    } 
                }

                // The cap is tested after each result, so the rest of the list is dropped once it
                // is hit.
                if(Model.MaxCollisionTimes > 0 && CollisionTimes >= Model.MaxCollisionTimes)
                {
                    mClone.Release(false);
                    return true;
                }
            }
            
            // Walls, obstacles and sunken tiles only matter when StopWhenHitWall is set, and they
            // then fire event 6.
            if(mHasBarrier)
            {
                if(Model.StopWhenHitWall)
                {
                    EventTiming(OpTimeEvent.Event6);
                    return true;
                }
            }
            
            mClone.Release(false);
            return false;
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            var ret = new CommonActionParam();
            // Id 1 is the last collided entity, 2 this frame's displacement, 3 that entity's
            // position, 4 every collided entity, 5 the moving entity, and 6 the remaining distance
            // to the target. Id 3 needs a collision first, since nearestDesc is null until then.
            switch (id)
            {
                case 1:
                    ret.O = nearestDesc;
                    break;
                case 2:
                    ret = nearestDtpos;
                    break;
                case 3:
                    ret = nearestDesc.Transform.position;
                    break;
                case 4:
                    ret.O = mCollisionDescList;
                    break;
                case 5:
                    ret.O = mEntity;
                    break;
                case 6:
                    ret = (mTargetPos - mEntity.Transform.position).fastMagnitude;
                    break;
                default:
                    break;
            }
            return ret;
        }
    }
}
