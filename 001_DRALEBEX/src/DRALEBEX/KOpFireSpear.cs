/*
 * Drives the sustained flame phase. Each update it checks for interrupts, sweeps a widening circle
 * along the fire direction for hits, raises hit events and consumes power. Start caches the
 * caster, angle and buff data, and creates three cooldowns: one for man-hit effects, one for
 * wall-hit effects and one for damage. It also spawns up to three effect entities attached to the
 * caster and plays the attack animation. UpdateSelf keeps the firing angle and effects aligned,
 * swaps the scale effect when the power state flips, and calls CheckTargets, which gathers targets
 * into mTargetList through CheckTargetsAtPos and fires one event per target. GetParentActionParam
 * exposes the current target and hit point to child actions, and Reset undoes what Start set up.
 */
using System.Collections.Generic;
using TBL;
using DRALEBEX.Fernado;
namespace DRALEBEX
{
    /*-- 原子说明【火焰长矛的喷火阶段】：
     * --*/
    public class KOpFireSpear : KBaseAction
    {
        public FireSpearInfo Model;
        public KOpFireSpear()
        {
            Model = new FireSpearInfo();
            SetEditorInfo(Model);
        }
        /// ---Reflector START.
        /// /public/("/原子在编辑器内的ID//", /原子在编辑器内显示的名称})
        ///||似乎有问题，直接贴到类型为KOpFireSpear的代码中了||
		public static void SetUp(KActionReflector R) {
            R.Regist<KOpFireSpear>(E_KActionType.KOpFireSpear, "火焰长矛的喷火阶段");
        }
        /// ---Reflector END.
        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            // A new list is made on each Start because Reset sets the field to null.
            mTargetList = new List<KernalEntity>();
            minRadius = Model.MinRadius;
            maxRadius = Model.MaxRadius;
            mEntity = SkillInfo.Entity;
            // The checker circle comes from KCircleInfo.Get and is released in Reset.
            mChecker = KCircleInfo.Get();
            
            mEntityModel = SkillInfo.Parent;
            mAngleInfo = mEntityModel.AngleInfo;
            mBuffData = mEntityModel.AllBuffs;
            mCache = KernalCache.Instance;

            KCDTool cdTool = mCache.CDTool;
            // Each cooldown gates one kind of output: man-hit effects, wall-hit effects and
            // damage. They are read through TimeOut during the sweep and passed to CheckAndReset
            // after it in UpdateSelf.
            mCD_EffectToMan = cdTool.CreateCD(Model.Effect_Hitman_T);
            mCD_EffectToWall = cdTool.CreateCD(Model.Effect_Hitwall_T);
            mCD_MakeHurt = cdTool.CreateCD(Model.HitInterval);

            // isIncrease is true while the skill's power percent is below the configured
            // StrengthPower. It selects the larger radius, the alternate scale effect, and event
            // point 4 instead of 1.
            isIncrease = SkillInfo.Power.Percent < SkillInfo.Parent.ConfigData.StrengthPower;

            KernalFactory Factory = mCache.Factory;
            int casterSkinID = SkillInfo.GetCasterSkinID;
            
            // 创建火焰起点特效
            if (StringExt.Filled(Model.Effect_Str))
            {
                // The start effect follows the caster at the FIRE attach point with zero offset
                // and angle. AdjustToCorrectAngle sets its angle on every update.
                mStartEffect = Factory.CreateSkillEntity(Model.Effect_Str, null, casterSkinID, -1, SkillInfo.Entity, true
                    , false, false, false, false);
                var attachData = mStartEffect.AttachData;
                attachData.SetAttachEntityID(mEntityModel.ID);
                attachData.SetPos(Vec3.zero);
                attachData.Angle = 0;
                attachData.SetAttachID(AttachPointConvertor.FIRE);
                attachData.SetAttachType(AttachInfo.CREATE_FOLLOW_TARGET);
            }
            // 创建火焰缩放特效
            AttachScaledFlameEffect();
            if (StringExt.Filled(Model.Effect_Target))
            {
                mTargetEffect = Factory.CreateSkillEntity(Model.Effect_Target, null, casterSkinID, -1, SkillInfo.Entity, true
                    , false, false, false, false);
                var attachData = mTargetEffect.AttachData;
                attachData.SetAttachEntityID(mEntityModel.ID);
                attachData.SetPos(Vec3.zero);
                attachData.Angle = 0;
                attachData.SetAttachID(AttachPointConvertor.FIRE);
                attachData.SetAttachType(AttachInfo.CREATE_FOLLOW_TARGET);
            }

            PlayAction();
        }

        /// 播放动作
        private void PlayAction()
        {
            mEntity.KAnim.Decision.PlaySkillUp(Model.AttackActionName, LFixed.maxValue);
        }

        /// 创建火焰缩放特效
        private void AttachScaledFlameEffect()
        {
            // Called from Start and again whenever the power state flips, so an existing scale
            // effect is released first and only one is ever kept.
            if (StringExt.Filled(Model.Effect_Scale))
            {
                // 如果已经存在了，就需要将它释放
                if (mScaleEffect != null)
                {
                    ReleaseSkillEntityImmediately(ref mScaleEffect);
                }
                string effectName = Model.Effect_Scale;
                // The increase variant is used only when isIncrease holds and its name is filled.
                // Otherwise the normal scale effect is created.
                if (isIncrease && StringExt.Filled(Model.IncreaseEffect_Scale))
                {
                    effectName = Model.IncreaseEffect_Scale;
                }
                
                KernalFactory Factory = KernalCache.Instance.Factory;
                mScaleEffect = Factory.CreateSkillEntity(effectName,
                    null, SkillInfo.GetCasterSkinID, -1, SkillInfo.Entity, true,
                    false, false, false, false);
                var attachData = mScaleEffect.AttachData;
                attachData.SetAttachEntityID(mEntityModel.ID);
                attachData.SetPos(Vec3.zero);
                attachData.Angle = 0;
                attachData.SetAttachID(AttachPointConvertor.FIRE);
                attachData.SetAttachType(AttachInfo.CREATE_FOLLOW_TARGET);
            }
        }

        /// 调整成正确的角度
        private void AdjustToCorrectAngle()
        {
            // All three effects take the skill's current fire direction on each update, so they
            // turn with the aim.
            short fireDir = SkillInfo.mFireDir;
            if (mStartEffect != null)
            {
                mStartEffect.Transform.Angle = fireDir;
            }
            if (mScaleEffect != null)
            {
                mScaleEffect.Transform.Angle = fireDir;
            }
            if (mTargetEffect != null)
            {
                mTargetEffect.Transform.Angle = fireDir;
            }
        }

        protected override void OnForeceStop()
        {
            // A forced stop clears mFiring, as the two early exits in UpdateSelf do.
            SkillInfo.mFiring = false;
        }

        protected override KActionResult UpdateSelf()
        {
            // The firing action and fire angle are registered again on every update, so the angle
            // info follows the current fire direction.
            mAngleInfo.SetFiringAction<KOpFireSpear>(SkillInfo.mFireDir, this, LFixed._01);
            mAngleInfo.SetFireAngle(SkillInfo.mFireDir);
            AdjustToCorrectAngle();

            // The caster's height is stored for GetParentActionParam, which places hit points
            // FlameHeight above it.
            mHorizonY = mEntity.Transform.position.y;

            // An interrupting buff, or the angle info no longer firing, ends the phase and clears
            // mFiring.
            if (mBuffData.ContainsBuffsInterruptSkill())
            {
                SkillInfo.mFiring = false;
                return KActionResult.FINISHED;
            }

            if (!mAngleInfo.Firing)
            {
                SkillInfo.mFiring = false;
                return KActionResult.FINISHED;
            }

            // The power state is recomputed on each update and compared with the stored one. A
            // change swaps the scale effect below.
            bool copyIsIncrease = SkillInfo.Power.Percent < SkillInfo.Parent.ConfigData.StrengthPower;
            // With MaxRadius 0.7 and IncreaseMaxRadius 1.4, mSelectScale is 2. The MaxRadius > 0
            // check avoids dividing by zero.
            if (isIncrease && Model != null && Model.MaxRadius > 0)
            {
                // 这里要计算攻击距离, 这是为了客户端修正帮助信息
                SkillInfo.mSelectScale = Model.IncreaseMaxRadius / Model.MaxRadius;
            }
            else
            {
                SkillInfo.mSelectScale = LFixed.one;
            }

            if (isIncrease != copyIsIncrease)
            {
                isIncrease = copyIsIncrease;
                // 能量增减状态切换时，重新创建缩放特效
                AttachScaledFlameEffect();
            }

            // The cooldowns are read through TimeOut inside CheckTargets before CheckAndReset
            // runs, so a cooldown that had timed out still applies to this update's hits.
            CheckTargets();

            mCD_EffectToMan.CheckAndReset();
            mCD_EffectToWall.CheckAndReset();
            mCD_MakeHurt.CheckAndReset();

            // Power is consumed on every update that gets this far.
            SkillInfo.ConsumePower();
            return KActionResult.CONTINUE;
        }

        private void CheckTargets()
        {
            mPhys = KPhys.Current;
            Vec3 srcPos = SkillInfo.Entity.Transform.position;
            mCurrentHitPos = srcPos;
            Vec3 direction = SkillInfo.SkillRot * Vec3.forward;
            // maxRadius is refreshed from the current power state, while minRadius keeps the value
            // set in Start.
            maxRadius = isIncrease ? Model.IncreaseMaxRadius : Model.MaxRadius;

            //按固定步长逐段检测
            LFixed step = LFixed._03;
            // If the range is ten steps long, the samples sit at 0 to 9 steps, and sample i uses
            // radius Lerp(min, max, i/10). The circle therefore grows from MinRadius toward
            // maxRadius along the flame.
            int countStep = (int)(Model.MaxAttackRange / step);
            bool FindTarget = false;
            mTargetList.Clear();

            for (int i = 0, len = countStep; i < len; i++)
            {

                LFixed evalRadius = MathX.Lerp(minRadius, maxRadius, LFixed.one * i / len);
                Vec3 pos = srcPos + direction * i * step;
                // The sweep stops at the first sample that hits a wall, a barrier or an enemy city
                // center. mCurrentHitPos then holds that sample's position.
                FindTarget = CheckTargetsAtPos(ref pos, evalRadius);
                if (FindTarget)
                {
                    break;
                }
                
            }

            // With no blocker, one last check at full range with maxRadius adds any targets there
            // and leaves mCurrentHitPos at the tip.
            if (!FindTarget)
            {
                Vec3 pos = srcPos + direction * Model.MaxAttackRange;
                CheckTargetsAtPos(ref pos, maxRadius);
            }

            #region 造成伤害
            // Targets can be gathered across several samples before a block. Each one gets an
            // event with mCurrentTarget set to it: point 4 while isIncrease, otherwise point 1.
            for (int x = 0; x < mTargetList.Count; x++)
            {
                if (mTargetList[x] != null)
                {
                    mCurrentTarget = mTargetList[x];
                    if (isIncrease)
                    {
                        EventTiming(4, null);
                    }
                    else
                    {
                        EventTiming(1, null);
                    }
                }
            }
            #endregion

            DoCardEffectLogic(mTargetList);

            // 设置特效的缩放
            LFixed distance = (mCurrentHitPos - srcPos).fastMagnitude;
            if (mScaleEffect != null)
            {
                // A distance of 7 gives a particle size of (7 - 2) / 10 = 0.5.
                LFixed size = ((distance - 2) / 10);
                mScaleEffect.KDisplay.SetParticleSize(size);
            }
            if (mTargetEffect != null)
            {
                mTargetEffect.Transform.position = new Vec3(LFixed.zero, LFixed.zero, distance);
            }
        }

        /// <summary>
        /// 检查能否判到, 如果能判到表示检测出的目标
        /// </summary>
        private bool CheckTargetsAtPos(ref Vec3 pos, LFixed radius)
        {
            // The hit position is recorded before the check, so even an empty sample moves
            // mCurrentHitPos forward.
            mCurrentHitPos = pos;
            bool hitWall = false;
            KRectInfo rectInfo = null;
            KCircleInfo circle = null;
            mChecker.center = pos;
            mChecker.radius = radius;
            mChecker.SetUpBound();
            // The same checker circle is reused for every sample, and its bound is rebuilt after
            // it is moved.
            KPhys.ContentList contents = mPhys.Check(mChecker);
            for (int x = 0, len = contents.Count; x < len; x++)
            {
                KPhys.Content c = contents[x];
                switch (c.triggerType)
                {
                    case E_TriggerType.CIRCLE_DYNAMIC_IN:
                        circle = c.circle;
                        if (circle != null)
                        {
                            KernalEntity target = circle.Entity;
                            if (target != null)
                            {
                                KHpInfo hpInfo = target.Model.HP;
                                // Entities that are dead, have no HP info or share the caster's
                                // camp are skipped. break leaves only the switch, so the loop goes
                                // on to the next content.
                                if (hpInfo == null) { break; }
                                if (hpInfo.IsDead) { break; }
                                if (target.Model.Camp == SkillInfo.Parent.Camp)
                                { break; }

                                int type = target.EntityType;
                                // Only entity types listed in AttackableCircle can be hit. Other
                                // dynamic circles are ignored.
                                if (ContainsAttackableCircle(type))
                                {
                                    mCurrentTarget = target;
                                    if (mCD_EffectToMan.TimeOut)
                                    {
                                        EventTiming((int)E_EventPointLabel.TO_TARGET_HIT_ANY_SINGLE_EFFECT, null);
                                    }
                                    // Damage targets are added only while the damage cooldown has
                                    // timed out. Contains prevents duplicates when one entity
                                    // overlaps several samples.
                                    if (mCD_MakeHurt.TimeOut && !mTargetList.Contains(mCurrentTarget))
                                    {
                                        mTargetList.Add(mCurrentTarget);
                                    }
                                }

                            }
                        }
                        break;
                    // A static circle or rect tagged as a barrier stops the sweep at this sample
                    // and clears mCurrentTarget, so parameter 1 reads no entity.
                    case E_TriggerType.CIRCLE_STATIC_IN:
                        circle = c.circle;
                        if (circle != null && HitWall(circle.Tag))
                        {
                            mCurrentTarget = null;
                            if (mCD_EffectToWall.TimeOut)
                            {
                                EventTiming((int)E_EventPointLabel.TO_TARGET_HIT_GROUND_SINGLE_EFFECT, null);
                            }
                            return true;
                        }
                        break;
                    case E_TriggerType.RECT_DYNAMIC_IN:
                        rectInfo = c.rect;
                        if (rectInfo != null)
                        {
                            KernalEntity target = rectInfo.Entity;
                            if (target != null)
                            {
                                int type = target.EntityType;
                                // A rect barrier always blocks. A city center blocks only if it
                                // belongs to another camp, and then also fires END_SIGN when the
                                // damage cooldown has timed out. A same-camp city center does not
                                // block but stays as mCurrentTarget.
                                if (type == TargetType.RectBarrier)
                                {
                                    mCurrentTarget = target;
                                    if (mCD_EffectToWall.TimeOut)
                                    {
                                        EventTiming((int)E_EventPointLabel.TO_TARGET_HIT_GROUND_SINGLE_EFFECT, null);
                                    }
                                    //撞击到房子
                                    return true;
                                }
                                else if (type == TargetType.CityCenter)
                                {
                                    mCurrentTarget = target;
                                    if (target.Model.Camp != SkillInfo.Parent.Camp)
                                    {
                                        if (mCD_EffectToWall.TimeOut)
                                        {
                                            EventTiming((int)E_EventPointLabel.TO_TARGET_HIT_GROUND_SINGLE_EFFECT, null);
                                        }
                                        if (mCD_MakeHurt.TimeOut)
                                        {
                                            EventTiming((int)E_EventPointLabel.END_SIGN, null);
                                        }
                                        //撞击到对方的终点建筑
                                        return true;
                                    }
                                }
                            }
                        }
                        break;
                    case E_TriggerType.RECT_STATIC_IN:
                        rectInfo = c.rect;
                        if (rectInfo != null && HitWall(rectInfo.Tag))
                        {
                            mCurrentTarget = null;
                            if (mCD_EffectToWall.TimeOut)
                            {
                                EventTiming((int)E_EventPointLabel.TO_TARGET_HIT_GROUND_SINGLE_EFFECT, null);
                            }
                            return true;
                        }
                        break;
                }
            }
            // Reaching the end of the contents means this sample did not block the sweep.
            return hitWall;
        }
        private void DoCardEffectLogic(List<KernalEntity> targets)
        {
            // Runs only when the card effect name is filled and the buff ID list is non-empty. The
            // elapsed time of each listed buff is reset on every gathered target.
            if (StringExt.Filled(Model.CheckBuffCardEffect) && Model.CheckBuffEffectIDList != null && Model.CheckBuffEffectIDList.Count > 0)
            {
                List<int> currentChenkList = Model.CheckBuffEffectIDList;
                for (int i = 0, len = targets.Count; i < len; i++)
                {
                    KernalEntity enti = targets[i];
                    for (int BufferIndex = 0, len1 = currentChenkList.Count; BufferIndex < len1; BufferIndex++)
                    {
                        int buffId = currentChenkList[BufferIndex];
                        //检查目标身上是否有这些状态并且重置持续时间
                        KCache.CardUtil.ResetBuffElapsedTime(buffId, enti, SkillInfo);
                    }
                }
            }
        }
        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam info = new CommonActionParam();
            switch (id)
            {
                case 2:
                    // Points 2 and 3 set the height to FlameHeight above the caster's stored Y.
                    // Case 2 writes that height into mCurrentHitPos itself.
                    mCurrentHitPos.y = mHorizonY + Model.FlameHeight;
                    info = mCurrentHitPos;
                    break;
                case 1:
                    info.O = mCurrentTarget;
                    break;
                case 3:
                    // Point 3 uses the current target's position and falls back to the hit
                    // position when no entity is set, as after a wall hit.
                    if (mCurrentTarget != null)
                    {
                        Vec3 pos = mCurrentTarget.Transform.position;
                        pos.y = mHorizonY + Model.FlameHeight;
                        info = pos;
                    }
                    else
                    {
                        mCurrentHitPos.y = mHorizonY + Model.FlameHeight;
                        info = mCurrentHitPos;
                    }
                    break;
            }
            return info;
        }

        private bool HitWall(E_TagI tag)
        {
            for (int i = 0, len = BarrierTag.Length; i < len; i++)
            {
                if (tag == BarrierTag[i])
                {
                    return true;
                }
            }
            return false;
        }

        private bool ContainsAttackableCircle(int entityType)
        {
            for (int i = 0, len = AttackableCircle.Length; i < len; i++)
            {
                if (AttackableCircle[i] == entityType)
                {
                    return true;
                }
            }
            return false;
        }

        protected override void OnEditorInfoChange()
        {
            base.OnEditorInfoChange();
            Model = EditorInfo as FireSpearInfo;
        }

        protected override void Reset()
        {
            base.Reset();
            // Stops the animation and firing action, returns the checker, effects and cooldowns,
            // and so undoes what Start created.
            mEntity.KAnim.Decision.StopSkillUp();
            mEntity.KAnim.AngleInfo.StopFiringAction<KOpFireSpear>(this);
            if (mChecker != null)
            {
                mChecker.Release();
            }

            ReleaseSkillEntityImmediately(ref mStartEffect);
            ReleaseSkillEntityImmediately(ref mScaleEffect);
            ReleaseSkillEntityImmediately(ref mTargetEffect);
            
            // All three cooldowns created in Start are released here.
            if (mCD_EffectToMan != null)
            {
                mCD_EffectToMan.Release();
                mCD_EffectToMan = null;
            }
            if (mCD_EffectToWall != null)
            {
                mCD_EffectToWall.Release();
                mCD_EffectToWall = null;
            }
            if (mCD_MakeHurt != null)
            {
                mCD_MakeHurt.Release();
                mCD_MakeHurt = null;
            }
            mTargetList.Clear();
            // mTargetList is set to null, so Start has to run again before UpdateSelf.
            mTargetList = null;
            isIncrease = false;
        }
        private KAnimAngleInfo mAngleInfo;
        private KernalEntityModel mEntityModel;
        private KernalEntity mEntity;
        private KBuffData mBuffData;
        private List<KernalEntity> mTargetList;
        private KCircleInfo mChecker;
        /// <summary>
        /// Starts true, but Start recomputes it before it is used.
        /// </summary>
        private bool isIncrease = true;
        private LFixed mHorizonY;
        private KPhys mPhys;
        private KernalEntity mCurrentTarget;
        private Vec3 mCurrentHitPos;

        /// <summary>
        /// These defaults are replaced from the model in Start, and maxRadius again in each
        /// CheckTargets.
        /// </summary>
        private LFixed maxRadius = LFixed._07;
        private LFixed minRadius = LFixed._04;

        private KernalEntity mStartEffect;
        private KernalEntity mScaleEffect;
        private KernalEntity mTargetEffect;

        private static readonly int[] AttackableCircle = { 20, 5, 1, 7, 2, 3 };
        private static readonly E_TagI[] BarrierTag = {E_TagI.WALL, E_TagI.EDGE, E_TagI.SUNKEN};

        private KCD mCD_EffectToMan = null;
        private KCD mCD_EffectToWall = null;
        private KCD mCD_MakeHurt = null;

        private KernalCache mCache;
    }
}
