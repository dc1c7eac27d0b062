/*
 * Flies a thrown bullet along an arc, from a point offset from the caster to a ground point in the
 * aim direction at the skill's fire radius. Start derives the target, distance, speed and heading,
 * then creates the bullet effect, its circle collider, an optional tail and an optional ground
 * shadow. Each UpdateSelf moves the collider by velocity times frame time, computes its height
 * from the distance travelled, and sweeps the step through the physics scan; the scan callback
 * reacts to walls, edges, sunken areas and entities by stopping, rebounding or recording a hit.
 * Landing can end the flight, start a decelerating ground slide, or hold the bullet until
 * DestroyTime passes. Progress is reported through EventTiming, and GetParentActionParam hands
 * values to child nodes.
 */
using DG.Tweening;
using System.Collections.Generic;
using System;

namespace DRALEBEX
{
    public class KOpParabolicBullet : KBaseAction
    {
        public ParabolicBulletActionInfo Model;
        public KernalEntity mBulletEffect = null;
        public KernalEntity mShadowEffect = null;
        public KOpAttachEffect mTailAttachEffect = null;

        private Rot           mBulletRot;
        private Vec3          mDir;
        private Vec3          mVel;
        private KAnimComponent mCtrl;
        private bool mMoving = false;
        private bool mFinishedMoving = false;

        /// <summary>
        /// Straight-line length from the throw start to the target as given by fastMagnitude,
        /// height difference included; it is also the x range of the arc formula and the divisor of
        /// arc progress.
        /// </summary>
        private LFixed SelectDistance = LFixed.zero;
        /// <summary>
        /// Flight time for the configured speed or duration; child nodes read it plus DestroyTime
        /// through parameter 6.
        /// </summary>
        private LFixed MoveToTargetTime = LFixed.zero;
        private Vec3 ThrowStartPos;
        private Vec3 TargetPos;
        private Vec3 EntityPos;
        private Vec3 StartOffset;
        private Vec3 MoveEndPos;
        private KCircleInfo mChecker = null;
        /// <summary>
        /// Cached delegate, so each ScaneR call reuses one instance instead of converting the
        /// method group again.
        /// </summary>
        Func<KPhys.ContentList, Vec3, bool> mOnScane;
        private Vec3 mHitPoint;
        /// <summary>
        /// Hit and landing flags set by OnScane or SetYPos; mIsGrounded also selects the
        /// ground-movement branch in UpdateSelf.
        /// </summary>
        private bool mIsHitTarget = false;
        private bool mIsHitWall = false;
        private bool mIsGrounded = false;

        /// <summary>
        /// Current scalar speed; it is replaced by the ground speed on landing and reduced every
        /// frame while sliding.
        /// </summary>
        private LFixed mSpeed;
        /// <summary>
        /// Distance travelled so far, summed as |speed × frame time|; it is the x of the arc
        /// formula.
        /// </summary>
        private LFixed mMoveDis = LFixed.zero;

        private KernalEntity mHitHeroInfo;

        /// <summary>
        /// 临时时间 下落状态中2次移动才使用
        /// </summary>
        private LFixed mTempTime = LFixed.zero;
        /// <summary>
        /// 落地后，随着时间变化，速度变化量
        /// </summary>
        private LFixed mGroundDecrease = LFixed.zero;
        /// <summary>
        /// Speed set on landing when IsSecondMove is on; CalculateGroundDecrease chooses it.
        /// </summary>
        private LFixed mGroundSpeed     = LFixed.zero;
        /// <summary>
        /// 父节点的射程
        /// </summary>
        private LFixed mParentFireRange = LFixed.zero;

        public KOpParabolicBullet()
        {
            Model = new ParabolicBulletActionInfo();
            SetEditorInfo(Model);
            mOnScane = OnScane;
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpParabolicBullet>(E_KActionType.KOpParabolicBullet, "抛物线弹道");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as ParabolicBulletActionInfo;
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam param = new CommonActionParam();
            switch (id)
            {
                case 1:     //入参1->加载表数据型-相对约束-坐标：子弹的x,y,z
                    {
                        Vec3 vec = mChecker.mLogicTransform.position;
                        param = (CommonActionParam)vec;
                    }
                    break;
                case 2:     //入参2->加载表数据型-目标-实体：子弹击中的实体
                    {
                        param.O = mHitHeroInfo;
                    }
                    break;
                // Hands ownership of the bullet effect to the caller. The field is cleared so
                // Reset does not release it, and the collider is released at once, so parameter 1
                // cannot be read after this.
                case 3:     //入参3->加载表数据型-特效：子弹特效的LogicEntity
                    {
                        param.O = mBulletEffect;
                        mBulletEffect = null;
                        if (mChecker != null)
                        {
                            mChecker.Release();
                            mChecker = null;
                        }
                    }
                    break;
                case 4:     //入参4->加载表数据型-具体技能：是否落地（true：高空-被击中前  false：落地后）
                    {
                        bool value = !mIsGrounded;
                        param = (CommonActionParam)value;
                    }
                    break;
                case 5:
                    {
                        param = (CommonActionParam)mBulletRot;
                    }
                    break;
                // Total lifetime: the flight time plus the time the bullet is kept after landing.
                case 6:
                    {
                        param = (CommonActionParam)(MoveToTargetTime + Model.DestroyTime);
                    }
                    break;
            }
            return param;
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);

            // An explicit rotation parameter overrides the skill's rotation.
            if (Model.Rotation.Filled())
            {
                SetParamValue_Rot(prevNode, Model.Rotation, out mBulletRot);
            }
            else
            {
                mBulletRot = SkillInfo.SkillRot;
            }
            EntityPos = SkillInfo.Entity.Transform.position;
            StartOffset = Model.StartOffset.Get();
            // The start offset is rotated with the bullet, so it stays relative to the aim
            // direction.
            ThrowStartPos = EntityPos + mBulletRot * StartOffset;
            // The order matters: the target needs the rotation and ThrowStartPos, the speed needs
            // the distance, the velocity needs the speed, and the collider is placed on the bullet
            // effect created by MakeBullet.
            CalculateTargetPos();
            CalculateMoveToTargetTime();

            CalculateBaseData();
            CalculateGroundDecrease();
            MakeBullet();
            CreateChecker();
            CreateShadow();

            EventTiming(5, null);
        }
        private void CreateShadow()
        {
            if (Model.ShadowEffect.Filled())
            {
                int effectid = SkillInfo.Entity.Model.TeamID;

                mShadowEffect = KCache.Factory.CreateSkillEntity(Model.ShadowEffect, null, SkillInfo.GetCasterSkinID, effectid, SkillInfo.Entity);
                mShadowEffect.AttachData.SetAttachEntityID(-1);
                UpdateShadowPosition();
            }
        }
        /// <summary>
        /// 计算基础数据, 在0_000秒进行一次即可
        /// </summary>
        private void CalculateBaseData()
        {
            mDir = mBulletRot * Vec3.forward;
            mVel = mDir * mSpeed;
        }

        private void CreateChecker()
        {
            mChecker = KCircleInfo.Get();
            mChecker.mLogicTransform.position = mBulletEffect.Transform.position;
            mChecker.mLogicTransform.Angle = SkillInfo.mFireDir;
            mChecker.radius = Model.HitRadius;
            mChecker.CalculatePoints();
            mBulletEffect.SetTraceTarget(mChecker.mLogicTransform);
        }

        /// <summary>
        /// 计算目标位置
        /// </summary>
        private void CalculateTargetPos()
        {
            // Target distance is the fire radius scaled by CircleRatio; UseMaxFireRange uses the
            // record's fire_radius at full ratio instead. E.g. radius 8 and ratio 0.5 put the
            // target 4 units ahead of the caster, not of the throw point, dropped onto the
            // terrain.
            LFixed distance = SkillInfo.GetFireRadius();
            LFixed radio = SkillInfo.CircleRatio;
            if (Model.UseMaxFireRange)
            {
                distance = Fix.ToFix(SkillInfo.Record.fire_radius);
                radio = LFixed.one;
            }

            Vec3 distVec = Vec3.forward * distance * radio;
            distVec = mBulletRot * distVec;
            TargetPos = EntityPos + distVec;
            TargetPos.y = KCache.Scene.mMapHypsogramInfo.GetHeight(TargetPos.x, TargetPos.z);
        }

        /// <summary>
        /// 计算角色移动到投掷目标所需要的时间
        /// </summary>
        private void CalculateMoveToTargetTime()
        {
            SelectDistance = (TargetPos - ThrowStartPos).fastMagnitude;
            // A positive MoveTime fixes the duration and derives the speed (10 units over 2 gives
            // 5). Otherwise MoveSpeed fixes the speed and derives the time (10 at speed 4 gives
            // 2.5).
            if (Model.MoveTime > LFixed.zero)
            {
                MoveToTargetTime = Model.MoveTime;
                mSpeed = SelectDistance / MoveToTargetTime;
            }
            else
            {
                mSpeed = Model.MoveSpeed;
                MoveToTargetTime = SelectDistance / mSpeed;
            }
        }

        private void MakeBullet()
        {
            // The effect starts at the throw point facing the bullet rotation, and the tail is
            // attached to it.
            if (Model.BombEffectName.Filled())
            {
                mBulletEffect = KCache.Factory.CreateSkillEntity(Model.BombEffectName, null, SkillInfo.GetCasterSkinID, SkillInfo.Entity.Model.TeamID, SkillInfo.Entity);
                mBulletEffect.Transform.position = ThrowStartPos;
                mBulletEffect.Transform.rotation = mBulletRot;
                mBulletEffect.Transform.localScale = Vec3.one;

                PlayEffectAction(Model.StartActionIndex);
                AttachTailEffect();
            }
            mMoving = true;
        }

        private void AttachTailEffect()
        {
            if (mTailAttachEffect == null)
            {
                string tuoWeiEffect = Model.TuoWeiEffect;
                if (tuoWeiEffect.Filled())
                {
                    byte attachpoint = 0;
                    // A value of -1 selects the NULL attach point; any other value is used
                    // directly as a byte.
                    if (Model.TuoWeiAttachPoint == -1)
                    {
                        attachpoint = AttachPointConvertor.ToInt(E_AttachPoint.NULL);
                    }
                    else
                    {
                        attachpoint = (byte)Model.TuoWeiAttachPoint;
                    }
                    // Created with the maximum duration, so it lasts until RemoveTuoWeiEffect
                    // gives it a finite one.
                    mTailAttachEffect = CreateAttachHold(tuoWeiEffect, LFixed.maxValue, mBulletEffect, attachpoint, Vec3.zero, Rot.identity);
                }               
            }
        }

        protected override void Reset()
        {
            base.Reset();
            // A grounded bullet outlives the reset unless IsDestroyWhenEnd is set; a bullet still
            // in the air is released.
            if (Model.IsDestroyWhenEnd || !mIsGrounded)
            {
                ReleaseSkillEntity(ref mBulletEffect);
            }
            ReleaseSkillEntity(ref mShadowEffect);
            RemoveTuoWeiEffect();
            if (mChecker != null)
            {
                mChecker.Release();
                mChecker = null;
            }

            // Per-run state is cleared here; speed, direction and velocity are left alone because
            // Start recomputes them.
            SelectDistance = LFixed.zero;
            MoveToTargetTime = LFixed.zero;
            mFinishedMoving = false;
            mMoving = false;
            mIsHitTarget = false;
            mIsHitWall   = false;
            mIsGrounded = false;
            mMoveDis  = LFixed.zero;
            mTempTime = LFixed.zero;
            MoveEndPos = Vec3.zero;
            mCtrl = null;
            mHitHeroInfo = null;
            mGroundDecrease = LFixed.zero;
            mGroundSpeed = LFixed.zero;
        }

        protected override KActionResult UpdateSelf()
        {
            // Finishing is reported one update after the flag is set. The update that sets
            // mFinishedMoving still returns CONTINUE, and this check returns FINISHED with event 4
            // on the next call. ForceFinished from the skill ends the action the same way.
            if (mFinishedMoving || SkillInfo.ForceFinished)
            {
                EventTiming(4, null);
                return KActionResult.FINISHED;
            }

            if (mMoving && !mFinishedMoving)
            {
                // A zero distance means the target coincides with the throw point, so the else
                // branch lands the bullet there at once.
                if (SelectDistance > 0)
                {
                    bool moveOk = true;
                    if (mIsGrounded)//落地后移动
                    {
                        // After landing, IsSecondMove slides the bullet on, losing mGroundDecrease
                        // of speed each frame and stopping at zero; without it the bullet stays
                        // where it is.
                        if (Model.IsSecondMove)
                        {
                            mSpeed -= mGroundDecrease;
                            if (mSpeed <= LFixed.zero)
                            {
                                mSpeed = LFixed.zero;
                            }
                            mVel = mDir * mSpeed;
                        }
                        else
                        {
                            moveOk = false;
                        }

                        // Time on the ground is counted either way, and reaching DestroyTime ends
                        // the action.
                        mTempTime += GameConfig.FTime;
                        if (mTempTime >= Model.DestroyTime)
                        {
                            mFinishedMoving = true;
                        }
                    }

                    if(moveOk)
                    {
                        // Distance is accumulated before the height is computed, so the arc is
                        // evaluated at the end of this step.
                        mMoveDis += (mSpeed * GameConfig.FTime).Abs;
                        Vec3 center = mChecker.mLogicTransform.position;
                        MoveEndPos = center + mVel * GameConfig.FTime;

                        // SetYPos can ground or finish the bullet, and can move MoveEndPos to
                        // TargetPos, before the sweep runs.
                        SetYPos(ref MoveEndPos);

                        // Sweeps the collider from its current center to the planned end; OnScane
                        // may rebound the bullet, ground it or record a hit during the sweep.
                        KCache.Phys.ScaneR(mChecker, center, MoveEndPos, mOnScane, LFixed._01, -1);
                        // On an entity hit the bullet stops at the recorded point, which OnScane
                        // pulled back slightly, but keeps this step's height.
                        if (mIsHitTarget)
                        {
                            mHitPoint.y = MoveEndPos.y;
                            mChecker.mLogicTransform.position = mHitPoint;
                            mBulletEffect.Transform.position = mHitPoint;
                        }
                        else
                        {
                            mChecker.mLogicTransform.position = MoveEndPos;
                            mBulletEffect.Transform.position = MoveEndPos;
                        }
                        // Event 1 fires on every moving update once the bullet is grounded, not
                        // only at the moment it lands.
                        if (mIsGrounded)
                        {
                            EventTiming(1, null);
                        }
                        UpdateShadowPosition();
                    }
                }
                else
                {
                    mIsGrounded = true;
                    mFinishedMoving = true;
                    mChecker.mLogicTransform.position = TargetPos;
                    mBulletEffect.Transform.position = TargetPos;
                    EventTiming(1, null);
                }
            }

            return KActionResult.CONTINUE;
        }

        private void SetYPos(ref Vec3 endPos)
        {
            // In map-height mode heights are measured from the target's ground height; otherwise
            // they are measured from the caster's height at launch.
            Vec3 target = Model.IsUsedMapHeight ? TargetPos : EntityPos;
            if (mIsGrounded)
            {
                endPos.y = target.y;
            }
            else
            {
                LFixed y = CalculateYPos(endPos) + target.y;
                // Reaching or passing the reference height counts as landing, and the height is
                // clamped so it never goes below that reference.
                if (y <= target.y)
                {
                    y = target.y;
                    mIsGrounded = true;
                    // Only one landing outcome applies. IsFinishedWhenGrounded finishes the flight
                    // and, unless a wall was hit, snaps the step end to TargetPos. Otherwise, with
                    // IsSecondMove, the bullet switches to the configured ground speed and plays
                    // the grounded animation.
                    if (Model.IsFinishedWhenGrounded)
                    {
                        mFinishedMoving = true;
                        if (!mIsHitWall)
                        {
                            MoveEndPos = TargetPos;
                        }
                    }
                    else if (Model.IsSecondMove)
                    {
                        mSpeed = mGroundSpeed;
                        mVel = mDir * mSpeed;
                        PlayEffectAction(Model.GroundedActionIndex);
                    }
                }
                endPos.y = y;
            }
        }

        /// <summary>
        /// 通过抛物线公式计算y坐标
        /// </summary>
        private LFixed CalculateYPos(Vec3 endPos)
        {
            // Map-height mode scales the height gap between start and target by Cos(progress ×
            // 90), where progress is mMoveDis / SelectDistance; the argument runs from 0 at launch
            // to 90 at the target.
            if (Model.IsUsedMapHeight)
            {
                LFixed endY = (TargetPos.y - ThrowStartPos.y).Abs * Fix.ToFix(Tr.Cos(mMoveDis / SelectDistance * 90));
                return endY;
            }
            else
            {
                // Otherwise the height is a quadratic in the distance travelled x that passes
                // through (0, a) and (d, 0): y = b·x² + (−b·d − a/d)·x + a. With a = 1, d = 10 and
                // b = −0.1, linear = 0.9; x = 5 gives y = −2.5 + 4.5 + 1 = 3, and x = 10 gives y =
                // −10 + 9 + 1 = 0. A negative ParamA lifts the arc above the straight line between
                // those two points.
                LFixed a = StartOffset.y;
                LFixed d = SelectDistance;
                LFixed  b = Model.ParamA;
                LFixed x = mMoveDis;

                LFixed linear = -b * d - a / d;
                LFixed y      = b * x * x + linear * x + a;
                return y;
            }
        }

        private void UpdateShadowPosition()
        {
            // The shadow follows the bullet's x and z but stays on the terrain surface below it.
            if (mShadowEffect != null && mBulletEffect != null)
            {
                Vec3 pos = mBulletEffect.Transform.position;
                LFixed height = KCache.Scene.mMapHypsogramInfo.GetHeight(pos.x, pos.z);
                mShadowEffect.Transform.position = new Vec3(pos.x, height, pos.z);
            }
        }

        /// <summary>
        /// 计算速度随地面概率的变化量
        /// </summary>
        private void CalculateGroundDecrease()
        {
            if (!Model.IsSecondMove)
            {
                return;
            }
            // The three strings are parsed into index-aligned lists. The first range whose value
            // CircleRatio does not exceed picks both the per-frame decrease and the landing speed.
            // With ranges 0.5 and 1 and a ratio of 0.7, index 1 is used; if no range matches, both
            // values stay zero.
            KStringSplitManager manager = KernalCache.Instance.SplitManager;
            List<LFixed> percentRanges = manager.GetListLFixed(Model.GroundPercentRanges);
            List<LFixed> speedDecreases = manager.GetListLFixed(Model.SpeedDecreaseInfos);
            List<LFixed> groundSpeeds = manager.GetListLFixed(Model.GroundSpeed);
            for (int i = 0, max = percentRanges.Count; i < max; ++i)
            {
                LFixed percent = percentRanges[i];
                if (SkillInfo.CircleRatio <= percent)
                {
                    mGroundDecrease = speedDecreases[i];
                    mGroundSpeed = groundSpeeds[i];
                    break;
                }
            }
        }

        private void PlayEffectAction(int actionIndex)
        {
            // Action indices are 1-based: 0 means no animation, and index n plays animation n − 1.
            if (actionIndex > 0 && mBulletEffect != null && mBulletEffect.KDisplay != null)
            {
                mBulletEffect.KDisplay.PlayEffectAnim(actionIndex - 1);
            }
        }

        private bool OnScane(KPhys.ContentList L, Vec3 hitPoint)
        {
            // The reported point is pulled back a short way against the horizontal travel
            // direction, so the stopping position lies short of the contact point.
            hitPoint -= mVel.normalizedWithoutY * LFixed._01;
            for (int i = 0, max = L.Count; i < max; ++i)
            {
                KPhys.Content c = L[i];
                KTrigger trigger = c.Target;
                if (trigger != null)
                {
                    switch (trigger.Tag)
                    {
                        // Walls and edges react only on the first contact per run: the bullet ends
                        // if IsHitWallEnd is set, otherwise it rebounds and may drop straight to
                        // the ground. Event 3 fires on that first contact; later contacts return
                        // true without reacting.
                        case E_TagI.WALL:
                        case E_TagI.EDGE:
                            {
                                if (!mIsHitWall)
                                {
                                    mIsHitWall = true;
                                    if (Model.IsHitWallEnd)
                                    {
                                        mFinishedMoving = true;
                                    }
                                    else
                                    {
                                        DoRebound(c, hitPoint);
                                        if (Model.IsQuickGounded)
                                        {
                                            QuickGrounded();
                                        }
                                    }
                                    EventTiming(3, null);
                                }
                            }
                            return true;
                        case E_TagI.ENTITY:
                            {
                                KernalEntity entity = c.Target.Entity;
                                // Only attackable, active entities trigger a reaction. The
                                // continue statements skip an entity the bullet may pass through
                                // and go on with the rest of the list; any other entity contact
                                // returns true.
                                if (entity != null && entity.CanBeAttacked && entity.IsActiveEntity)
                                {
                                    if (entity.Model.TeamID == SkillInfo.Parent.TeamID)//穿己方队友
                                    {
                                        if (Model.IsCrossTeammate)
                                        {
                                            continue;
                                        }
                                    }
                                    else//穿敌方
                                    {
                                        if (Model.IsCrossEnemy)
                                        {
                                            continue;
                                        }
                                        if (entity.EntityType == E_KernalEntityType.SHIELD && Model.IsCrossShield)
                                        {
                                            continue;
                                        }
                                    }
                                    // With IsReboundWhenHitHero, an entity of type CAR deflects
                                    // the bullet, and any other type only sets the wall-hit and
                                    // grounded flags.
                                    if (Model.IsReboundWhenHitHero)
                                    {
                                        if (entity.EntityType == E_KernalEntityType.CAR)
                                        {
                                            DoRebound(c, hitPoint);
                                            if (Model.IsQuickGounded)
                                            {
                                                QuickGrounded();
                                            }
                                        }
                                        else
                                        {
                                            mIsHitWall = true;
                                            mIsGrounded = true;
                                        }
                                    }
                                    else
                                    {
                                        // Otherwise the hit ends the flight; the point and the
                                        // entity are kept for UpdateSelf and for parameters 1 and
                                        // 2.
                                        mFinishedMoving = true;
                                        mIsHitTarget = true;
                                        mHitPoint = hitPoint;
                                        mHitHeroInfo = entity;
                                        EventTiming(2, null);
                                    }
                                }
                            }
                            return true;
                        case E_TagI.SUNKEN:
                            {
                                // Sunken areas act like walls unless IsCrossSunkfence is set, in
                                // which case the loop goes on past them.
                                if (!Model.IsCrossSunkfence)
                                {
                                    if (!mIsHitWall)
                                    {
                                        mIsHitWall = true;
                                        if (Model.IsHitWallEnd)
                                        {
                                            mFinishedMoving = true;
                                        }
                                        else
                                        {
                                            DoRebound(c, hitPoint);
                                            if (Model.IsQuickGounded)
                                            {
                                                QuickGrounded();
                                            }
                                        }
                                        EventTiming(3, null);
                                    }
                                    return true;
                                }
                            }
                            break;
                    }
                }
            }
            // False means nothing in the list stopped or redirected the bullet.
            return false;
        }

        private void DoRebound(KPhys.Content tc, Vec3 hitPoint)
        {
            if(mBulletEffect != null)
            {
                Vec3 cPoint = mBulletEffect.Transform.position;
                Int16 angle = 0;
                // The reflection angle comes from the shape the content has, a rectangle or else a
                // circle, using the bullet's current position and the contact point.
                if (tc.rect != null)
                    angle = tc.rect.ReflectAngle(cPoint, hitPoint);
                else
                    angle = tc.circle.ReflectAngle(cPoint, hitPoint);
                mBulletRot = new Rot(angle);

                // Direction, velocity and collider angle are rebuilt from the new angle; the speed
                // is unchanged.
                mDir = mBulletRot * Vec3.forward;
                mVel = mDir * mSpeed;

                mChecker.mLogicTransform.Angle = angle;
            }
        }

        /// <summary>
        /// 直线方式落地
        /// </summary>
        private void QuickGrounded()
        {
            // Setting the travelled distance to the full SelectDistance puts arc progress at its
            // end, and this step's planned end, placed on the terrain, becomes the new target.
            mMoveDis = SelectDistance;
            mIsGrounded = true;
            TargetPos = MoveEndPos;
            TargetPos.y = KCache.Scene.mMapHypsogramInfo.GetHeight(TargetPos.x, TargetPos.z);
            MoveEndPos.y = TargetPos.y;
        }

        private void RemoveTuoWeiEffect()
        {
            if(mTailAttachEffect != null)
            {
                // The tail is detached from the bullet and given the configured duration from
                // SkillEffectConfigDic, which must hold an entry for TuoWeiEffect, so it ends on
                // its own.
                mTailAttachEffect.mAttachEntity = null;
                LFixed duration = Model.SkillEffectConfigDic[Model.TuoWeiEffect].Duration;
                mTailAttachEffect.SetDuring(duration);
                mTailAttachEffect = null;
            }
        }
    }
}
