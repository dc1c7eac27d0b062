/*
 * Selects targets inside a configurable rectangle and reports them through event timings. Start
 * resolves the size, centre, rotation and exclusion list from the parent action, and it starts the
 * visual effect straight away. Target detection runs at once when DetectionDelay is zero or below.
 * Otherwise it runs on the first update whose accumulated time passes the delay. Detection builds
 * a rectangle from the effect's transform, or from the resolved centre when there is no effect,
 * queries physics, filters each hit entity and stores the accepted ones. The action finishes once
 * detection has run and the effect has ended, and later actions read the results through
 * GetParentActionParam.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KOpRectangleRange : KBaseAction
    {
        /// <summary>
        /// Editor-configured settings; OnEditorInfoChange replaces this instance whenever the
        /// editor info changes, so the one built in the constructor is only a default.
        /// </summary>
        public RectangleRangeInfo Model;

        private Vec3 startPos;
        private Rot startRot;
        /// <summary>
        /// Entities accepted by StartDetection; GetParentActionParam id 3 hands out this list
        /// object itself, and Reset clears it.
        /// </summary>
        private List<KernalEntity> descInfoList;
        /// <summary>
        /// Holds the last entity appended to descInfoList in physics result order, not the one
        /// closest to the centre.
        /// </summary>
        private KernalEntity nearestDesc;
        /// <summary>
        /// Time accumulated by UpdateSelf since InitParam zeroed it, compared against
        /// DetectionDelay.
        /// </summary>
        private LFixed sumTime;
        private bool isDetection;

        private KernalEntity mEffect;
        private KernalEntity mFloodEffect; 
        /// <summary>
        /// Becomes true when the effect's timeout fires, or at once when no effect is configured;
        /// UpdateSelf needs it together with isDetection to finish.
        /// </summary>
        private bool isEffectOver;
        /// <summary>
        /// Timer callback built once per instance, so every SetTimeout call reuses the same
        /// delegate.
        /// </summary>
        private Action<ITimerContext> mEffectOver;

        /// <summary>
        /// Entities that are never accepted as targets: the resolved Except parameters plus, for
        /// shields when ShieldAsTarget is set, the entities that own them.
        /// </summary>
        private List<KernalEntity> ExceptDescList = new List<KernalEntity>();

        private LFixed mRectHeight = LFixed.zero;
        private LFixed mRectWidth = LFixed.zero;

        public KOpRectangleRange()
        {
            Model = new RectangleRangeInfo();
            SetEditorInfo(Model);
            isEffectOver = false;
            descInfoList = new List<KernalEntity>();

            mEffectOver = new Action<ITimerContext>(EffectOver);
        }

        public static void SetUp(KActionReflector R)
        {
            // Registers this action type under its enum key with a display label for the action
            // reflector.
            R.Regist<KOpRectangleRange>(E_KActionType.KOpRectangleRange, "矩形范围选择目标");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as RectangleRangeInfo;
        }

        protected override void Reset()
        {
            // Returns every field to its starting state and releases both effect entities, so the
            // next Start begins with no effect and empty lists; Start's null check on mEffect
            // depends on this.
            base.Reset();
            mRectWidth = LFixed.zero;
            mRectHeight = LFixed.zero;
            ReleaseSkillEntity(ref mEffect, true);
            ReleaseSkillEntity(ref mFloodEffect, true);
            isEffectOver = false;
            ExceptDescList.Clear();
            startPos = Vec3.zero;
            descInfoList.Clear();
            nearestDesc = null;
         }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);

            // Timing 9 fires before any parameter is resolved or detection runs.
            EventTiming(9);

            InitParam(prevNode);
            //如果延迟时间大于0 ,必选有特效缓冲，
            if (mEffect == null) {
                // InitParam already starts the effect when there is no delay, and this null check
                // keeps a second effect from being created, so the effect always starts during
                // Start whether or not detection waits.
                StartEffect();
            }
        }

        private void InitParam(KBaseAction parent)
        {
            // Width and height go through GetRange with their configured type before use; both
            // feed the corner math in StartDetection.
            mRectHeight = GetRange(Model.RectHeight, Model.RectHeightType);
            mRectWidth = GetRange(Model.RectWidth, Model.RectWidthType);
            // Centre and rotation are read from the parent action's outputs named by RectCenter
            // and RectRotation.
            SetParamValue_Vec3(parent, Model.RectCenter, out this.startPos);
            SetParamValue_Rot(parent, Model.RectRotation, out this.startRot);
            if (Model.Except.Filled())
            {
                // Except holds names separated by '|'; each one is resolved against the parent,
                // and names that resolve to null are skipped.
                var exceptNames = KernalCache.Instance.SplitManager.GetListString(Model.Except, '|');
                for (int i = 0,iend = exceptNames.Length; i < iend; i++)
                {
                    var expt = exceptNames[i];
                    KernalEntity tdk = null;
                    SetParamValue<KernalEntity>(parent,expt,out tdk);
                    if (tdk != null)
                    {
                        ExceptDescList.Add(tdk);
                        // A shield that counts as a target also excludes the entity that owns it;
                        // an owner that Lock returns as null adds nothing.
                        if (tdk.EntityType == E_KernalEntityType.SHIELD && Model.ShieldAsTarget)
                        {
                            KernalEntity bastion = tdk.ParentEntity.Lock();
                            if (bastion != null)
                            {
                                ExceptDescList.Add(bastion);
                            }
                        }
                    }
                }
            }
            // Zeroed here so a restarted action measures its delay from this Start.
            sumTime = LFixed.zero;
            isDetection = false;
            //如果延迟时间小于0 ,表示没有延迟
            if (Model.DetectionDelay <= LFixed.zero)
            {
                // With no delay, the effect and detection both run inside Start, so the first
                // UpdateSelf can already return FINISHED when no effect is configured.
                StartEffect();
                StartDetection();
            }
        }

        protected override KActionResult UpdateSelf()
        {
            // Example: with DetectionDelay 0.25 and a tick of 0.1, the sum goes 0.1, 0.2, 0.3;
            // because the comparison is strict, detection runs on the third update.
            sumTime += GameConfig.FTime;
            if (!isDetection && sumTime > Model.DetectionDelay)
            {
                StartDetection();
            }
            // Finishing waits for both flags, so a long effect keeps the action alive after
            // detection and a short one keeps it alive until detection.
            if (isDetection && isEffectOver)
            {
                return KActionResult.FINISHED;
            }
            return KActionResult.CONTINUE;
        }

        private void StartEffect()
        {
			//特效为空，标志特效结束
            if (!Model.Effect.Filled())
            {
                // Without an effect there is nothing to wait for, so isEffectOver is set
                // immediately and neither effect entity is created.
                isEffectOver = true;
                return;
            }
            int teamId = SkillInfo.Entity.Model.TeamID;
            mEffect = KCache.Factory.CreateSkillEntity(Model.Effect,null, SkillInfo.GetCasterSkinID,teamId, SkillInfo.Entity);
            mEffect.SetUseGrassCheck(false);
            Vec3 pos = this.startPos;
            // FLOOR snaps the effect to the ground height at the rectangle centre.
            if (Model.EffectHightType == E_CirleRange_HightType.FLOOR)
            {
                pos.y =KCache.Scene.mMapHypsogramInfo.GetHeight(pos.x,pos.z);
            }else if (Model.FloorEffect.Filled()&&Model.EffectHightType == E_CirleRange_HightType.CENTER)
            {
                // CENTER keeps the effect at the centre's own height. The ground-level FloorEffect
                // is added only when the ground under the centre is within LFixed._01 of that
                // height in either direction, and it is placed at ground height.
                var p = pos;
                p.y = KCache.Scene.mMapHypsogramInfo.GetHeight(Fix.ToFix(p.x), Fix.ToFix(p.z));
                LFixed d = p.y - pos.y;
                if (!(d >= LFixed._01 || -d >= LFixed._01))
                {
                    this.mFloodEffect = KCache.Factory.CreateSkillEntity(Model.FloorEffect, null, this.SkillInfo.GetCasterSkinID, teamId, this.SkillInfo.Entity);
                    this.mFloodEffect.Transform.position = p;
                }
            }

            mEffect.Transform.position = pos;
            mEffect.Transform.rotation = startRot;
            // The configured Duration drives the timeout that sets isEffectOver; an Effect name
            // missing from SkillEffectConfigDic makes the dictionary indexer throw.
            LFixed and = Model.SkillEffectConfigDic[Model.Effect].Duration;
            SetTimeout(mEffectOver, and);
        }
        private void EffectOver(ITimerContext ti)
        {
            isEffectOver = true;
        }

        private void StartDetection()
        {
            // Set first so UpdateSelf never triggers detection a second time.
            isDetection = true;

            //调节触发条件，
            KRectInfo tmpRectCircle2 = KRectInfo.Get();
            // The rectangle follows the effect's transform, including its scale, when an effect
            // exists; otherwise it uses the resolved centre and rotation with unit scale.
            if (mEffect != null)
            {
                tmpRectCircle2.mLogicTransform.CopyFrom(mEffect.Transform);
            }
            else
            {
                tmpRectCircle2.mLogicTransform.position = this.startPos;
                tmpRectCircle2.mLogicTransform.rotation = this.startRot;
                tmpRectCircle2.mLogicTransform.localScale = Vec3.one;
            }

            // Corners are local to that transform: the half sizes place the rectangle around the
            // origin, and OffWidth/OffHeight shift it by fractions of the full size. Example:
            // width 4, height 2, OffWidth 0.5 and OffHeight 0 give A(0,1), B(0,-1), C(4,-1),
            // D(4,1), so one edge sits on the centre and the rectangle extends 4 to one side.
            var mhh = mRectHeight / 2;
            var mhw = mRectWidth / 2;
            var offh = mRectHeight * this.Model.OffHeight;
            var offw = mRectWidth * this.Model.OffWidth;
            tmpRectCircle2.localA = new Vec3(-mhw + offw, +mhh + offh);
            tmpRectCircle2.localB = new Vec3(-mhw + offw, -mhh + offh);
            tmpRectCircle2.localC = new Vec3(+mhw + offw, -mhh + offh);
            tmpRectCircle2.localD = new Vec3(+mhw + offw, +mhh + offh);
            // Corners must be set before CalculatePoints, and the shape is released right after
            // the physics check because only the returned list is used afterwards.
            tmpRectCircle2.CalculatePoints();

            KPhys.ContentList contentList = KCache.Phys.Check(tmpRectCircle2);
            tmpRectCircle2.Release();
            // Unless PierceSheld is set, hits are filtered through FindTargetsExceptShield using
            // the rectangle centre and the caster's team.
            if (!Model.PierceSheld)
            {
                contentList = contentList.FindTargetsExceptShield(ref this.startPos, Model.CheckSheld,
                                                                  SkillInfo.Parent.TeamID);
            }
            // This local clone shadows the descInfoList field, so the loop writes accepted targets
            // through this.descInfoList.
            KPhys.ContentList descInfoList = contentList.Clone();
            for (int i = 0, iend=descInfoList.Count;i< iend ; i++)
            {
                var contentItem = descInfoList[i];
                KTrigger triggerInfo = contentItem.Target;
                if (null != triggerInfo)
                {
                    E_TagI tag = triggerInfo.Tag;
                    // Only ENTITY-tagged triggers are considered; each break inside the case skips
                    // the current hit, acting as a continue for the loop.
                    switch (tag)
                    {
                        case E_TagI.ENTITY:
                        {
                            KernalEntity dest = triggerInfo.Entity;
                            if (ExceptDescList.Contains(dest))
                            {
                                break;
                            }
                            // A shield whose owner is excluded is skipped as well.
                            if (dest.EntityType == E_KernalEntityType.SHIELD && Model.ShieldAsTarget)
                            {
                                KernalEntity tempDesc6 = dest.ParentEntity.Lock();
                                if (tempDesc6 != null && ExceptDescList.Contains(tempDesc6))
                                {
                                    break;
                                }
                            }

                            // Filters run in this order: attackable, boss, bastion, hero-only,
                            // active-only, and then visibility to the caster when DetectionCanSee
                            // is set.
                            if (dest != null && dest.CanBeAttacked)
                            {
                                if (dest.EntityType == E_KernalEntityType.BOSS && Model.IgnoreBoss)
                                {
                                    break;
                                }
                                if (dest.EntityType == E_KernalEntityType.BASTION && Model.IgnoreBastion)
                                {
                                    break;
                                }
                                if (dest.EntityType != E_KernalEntityType.HERO && Model.OnlyHero)
                                {
                                    break;
                                }
                                if (!dest.IsActiveEntity && Model.OnlyActive)
                                {
                                    break;
                                }
                                if (Model.DetectionCanSee && !SkillInfo.Entity.Model.HideInfo.CanSee(dest))
                                {
                                    break;
                                }

                                // The friendly and enemy branches test opposite team conditions,
                                // so each hit is added by at most one of them even with both flags
                                // set. Friendly hits skip dead entities and, unless
                                // HitFriendSummon is set, summons.
                                if (Model.HitFriendHero)
                                {
                                    if (dest.Model.TeamID == this.SkillInfo.Parent.TeamID)
                                    {
                                        if (!Model.HitFriendSummon && dest.EntityType == E_KernalEntityType.SUMMON)
                                        {
                                            break;
                                        }
                                        if (dest.Model.HP.IsDead)
                                        {
                                            break;
                                        }
                                        this.nearestDesc = dest;
                                        this.descInfoList.Add(dest);
                                        this.EventTiming(1);
                                        // Extra timings mark a friendly hit that is the skill's
                                        // own entity (4) or that entity's parent (11).
                                        if (object.ReferenceEquals(dest, SkillInfo.Entity))
                                        {
                                            this.EventTiming(4);
                                        }
                                        if (object.ReferenceEquals(dest,SkillInfo.Entity.GetParentEntity()))
                                        {
                                            EventTiming(11);
                                        }
                                        if (dest.EntityType == E_KernalEntityType.SHIELD)
                                        {
                                            this.EventTiming(5);
                                        }
                                        else
                                        {
                                            this.EventTiming(6);
                                        }
                                    }
                                }
                                if (Model.HitEnemyHero)
                                {
                                    if (dest.Model.TeamID != this.SkillInfo.Parent.TeamID)
                                    {
                                        this.nearestDesc = dest;
                                        this.descInfoList.Add(dest);
                                        this.EventTiming(2);
                                        if (dest.EntityType == E_KernalEntityType.SHIELD)
                                        {
                                            this.EventTiming(5);
                                        }
                                        else
                                        {
                                            this.EventTiming(6);
                                        }
                                        if (dest.EntityType == E_KernalEntityType.SUMMON)
                                        {
                                            this.EventTiming(7);
                                        }
                                        else
                                        {
                                            this.EventTiming(8);
                                        }
                                    }
                                }
                            }
                            break;
                        }
                    }
                }
            }
            // The clone is released after the loop; accepted entities were already copied into the
            // field list, so they stay available to later actions.
            descInfoList.Release(false);
            // Timing 3 fires after every detection, and timing 10 fires only when at least one
            // target was accepted.
            EventTiming(3);
            if (this.descInfoList.Count > 0)
            {
                this.EventTiming(10);
            }
            // Only the filtered list created by FindTargetsExceptShield is released here; with
            // PierceSheld set, this action does not release the list returned by the physics
            // check.
            if (!Model.PierceSheld)
            {
                contentList.Release(false);
            }
        }

        /// <summary>
        /// Ids: 1 is the rectangle centre, 2 the last target, 3 the target list, and 4 the last
        /// target's position, left empty when there is no target.
        /// </summary>
        public override CommonActionParam GetParentActionParam(int id)
        {
            // Ids outside the switch return this fresh empty parameter.
            CommonActionParam CommonActionParam = new CommonActionParam();
            switch (id)
            {
                case 1:
                    CommonActionParam = this.startPos;
                    break;
                case 2:
                    CommonActionParam.O = this.nearestDesc;
                    break;
                case 3:
                    CommonActionParam.O = this.descInfoList;
                    break;
                case 4:
                    if (this.nearestDesc != null)
                    {
                        CommonActionParam = this.nearestDesc.Transform.position;
                    }
                    break;
                default:
                    break;
            }
            return CommonActionParam;
        }
    }
}
