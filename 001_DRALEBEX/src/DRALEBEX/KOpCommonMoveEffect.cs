/*
 * Spawns a moving skill effect. Start resolves the start position and rotation, may show a timed
 * appear effect, creates the main entity, and picks a duration and an end point. It then splits
 * the x/z travel into equal per-frame steps. UpdateSelf adds one step per frame and fires event 4
 * every OnceTime when enabled. It ends on a stop, on duration when MoveExtDis is not positive, or
 * when the effect overshoots endPos by more than MoveExtDis. ReleaseEffect cancels the appear
 * timer, hands the tail its config duration, and releases the entities.
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 显示移动特效.
    /// </summary>
    public class KOpCommonMoveEffect : KBaseAction, IAction
    {
        #region  Field
        public CommonMoveEffectActionInfo Model;
        #endregion

        #region Cache Field
        /// <summary>
        /// One-off effect at the start point, removed by its timer after its config duration or by
        /// ReleaseEffect.
        /// </summary>
        public KernalEntity mAppearEffect;

        /// <summary>
        /// Tracing attach action that follows mEffect; it is created only while null and is
        /// detached and dropped in ReleaseEffect.
        /// </summary>
        public KOpAttachEffect mTailAttachEffect;

        private Vec3 startPos;
        private Rot startRot;
        /// <summary>
        /// Movement target: read from a parameter, or startPos plus speed times time along the
        /// facing.
        /// </summary>
        private Vec3 endPos;

        private LFixed mDuration = LFixed.zero;
        private KernalEntity mEffect;
        private LFixed sumTime;
        /// <summary>
        /// Frame time since the last event 4; used only when NeedCheckOnceTime is on.
        /// </summary>
        private LFixed tempTime = LFixed.zero;

        //影子移动参数
        private Vec3 ShadowMoveGap;
        /// <summary>
        /// Number of frames the move takes: Model.time / FTime.
        /// </summary>
        private LFixed ShadowMoveCount;
        /// <summary>
        /// Frames already stepped; once past ShadowMoveCount, the overshoot check applies.
        /// </summary>
        private LFixed TempMoveCount;
        //出现特效cd
        private int AppearEffectTimeout = -1;
        /// <summary>
        /// Built once in the constructor and reused for every SetTimeout call.
        /// </summary>
        private Action<ITimerContext> mRemoveAppearEffect;
        private bool mForceStop;
        public KOpCommonMoveEffect()
        {
            Model = new CommonMoveEffectActionInfo();
            SetEditorInfo(Model);
            mRemoveAppearEffect = RemoveAppearEffect;
        }

        #endregion
        #region Static Function
        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCommonMoveEffect>(E_KActionType.KOpCommonMoveEffect, "显示移动特效");
        }

        #endregion
        #region Base Function
        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as CommonMoveEffectActionInfo;
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            InitParam(prevNode);
            if (Model.AppearEffect.Filled())
            {
                // Runs after InitParam so the appear effect uses the resolved startPos.
                MakeAppearEffect();
            }

            string RESID = string.IsNullOrEmpty(Model.Effect) ? "Empty_Skill_Res" : Model.Effect;


            string Enemy_Effect = Model.Enemy_Effect.Filled() ? Model.Enemy_Effect : null;
            // The visibility flags are fixed values here rather than read from Model.
            mEffect = KCache.Factory.CreateSkillEntity(RESID,
             Enemy_Effect,
             SkillInfo.GetCasterSkinID,
             SkillInfo.Entity.Model.TeamID,
             SkillInfo.Entity,
             true,
             false,
             false,
             false,
             false);

            Vec3 dir = Vec3.zero;
            Rot rotOut = Rot.identity;
            // A zero-angle start rotation counts as unset, and the skill's own rotation is used;
            // dir is the forward vector of the chosen rotation.
            if (startRot.Angle != 0)
            {
                rotOut = startRot;
            }
            else
            {
                rotOut = SkillInfo.SkillRot;
            }

            dir = rotOut * Vec3.forward;
            // DeltaPosition is applied in the rotated frame before the effect is placed.
            startPos += (rotOut * Model.DeltaPosition);
            mEffect.Transform.position = startPos;

            mEffect.Transform.rotation = rotOut;

            sumTime = LFixed.zero;


            if (Model.A2BEffectDelayTime != LFixed.zero)
            {
                mEffect.KDisplay.SetA2BEffectDelayTime(Model.A2BEffectDelayTime);
            }
            if (Model.UseConfigTime)//使用资源配置的持续时间
            {
                // The config key is built from the created display's resource id, not from
                // Model.Effect.
                mDuration = Model.SkillEffectConfigDic[StringExt.IntToPath((short)mEffect.KDisplay.ResID)].Duration;
            }
            else//使用配置的持续时间
            {
                if (Model.TimeCardCIDList != null && Model.TimeCardCIDList.Count > 0)
                {
                    int CardID = Model.TimeCardCIDList[0];
                    // Only the first card id is used, with Model.time as the base value.
                    mDuration = KCache.CardUtil.GetCardValue(CardID, SkillInfo.Entity, Model.time);
                }
                else
                {
                    mDuration = Model.time;
                }
            }
            // A tail is created only if none exists. Its duration is the maximum value until
            // ReleaseEffect sets a finite one.
            if (Model.TailEffect.Filled() && mTailAttachEffect == null)
            {
                string s = Model.TailEffect;

                if (s.Filled())
                {
                    mTailAttachEffect = CreateAttachTRACING(
                        s,
                        LFixed.maxValue,
                        mEffect,
                        E_AttachPoint.NULL.ToInt(),
                        Vec3.zero,
                        Rot.identity,
                        SkillInfo.GetCasterSkinID);
                 }
            }

            TempMoveCount = LFixed.zero;
            // The step count comes from Model.time, whichever source set mDuration.
            ShadowMoveCount = Model.time / GameConfig.FTime;
            if (Model.EndPos.Filled())
            {
                SetParamValue_Vec3(prevNode, Model.EndPos, out endPos);
            }
            else
            {
                // With no EndPos, the travel is dir × MoveSpeed × Model.time; speed 10 and time 1
                // give 10 units along dir.
                Vec3 moveDir = dir*Model.MoveSpeed;
                Vec3 moveLength = (moveDir * ShadowMoveCount)*GameConfig.FTime;
                endPos = startPos + moveLength;
            }

            // Only x and z get a step, so the height stays at startPos.y. A 10-unit x travel over
            // 20 frames gives 0.5 per frame.
            ShadowMoveGap = Vec3.zero;
            ShadowMoveGap.x = ((endPos.x - startPos.x) / ShadowMoveCount);
            ShadowMoveGap.z = ((endPos.z - startPos.z) / ShadowMoveCount);

            this.EventTiming(2);

        }

        /// <summary>
        /// Releases any earlier appear effect first. The team id comes from SkillInfo.Parent. The
        /// timer uses the appear effect's config duration, and its id is kept so ReleaseEffect can
        /// cancel it.
        /// </summary>
        private void MakeAppearEffect()
        {
            this.ReleaseSkillEntity(ref mAppearEffect, true);
            mAppearEffect = KCache.Factory.CreateSkillEntity(Model.AppearEffect,
             null,
             SkillInfo.GetCasterSkinID,
             SkillInfo.Parent.TeamID,
             SkillInfo.Entity,
             true,
             false,
             false,
             false,
             false);
            Rot rot = SkillInfo.SkillRot;
            Vec3 vecs = Vec3.zero;
            vecs = startPos + (rot * Model.AppearDeltaPosition);
            mAppearEffect.Transform.position = vecs;
            mAppearEffect.Transform.rotation = SkillInfo.SkillRot;
            LFixed Duration = Model.SkillEffectConfigDic[Model.AppearEffect].Duration;
            AppearEffectTimeout = SetTimeout(mRemoveAppearEffect, Duration);
        }

        /// <summary>
        /// Timer callback that releases the appear effect immediately.
        /// </summary>
        private void RemoveAppearEffect(ITimerContext ti)
        {
            this.ReleaseSkillEntity(ref mAppearEffect,true );
        }

        /// <summary>
        /// Start position defaults to the origin and rotation to identity when their keys are
        /// empty; mDeltaAngle is then added to the angle.
        /// </summary>
        private void InitParam(KBaseAction parent)
        {

            if (Model.StartPos.Filled())
            {
                SetParamValue_Vec3(parent, Model.StartPos, out startPos);
            }
            else
            {
                startPos = Vec3.zero;
            }
            if (Model.StartRot.Filled())
            {
                SetParamValue_Rot(parent, Model.StartRot, out startRot);
            }
            else
            {
                startRot = Rot.identity;
            }

            if (Model.mDeltaAngle != 0)
            {
                startRot = new Rot(startRot.Angle + Model.mDeltaAngle);
            }
        }

        /// <summary>
        /// Ids: 1 effect position, 2 DeltaPosition, 3 this action, 4 start rotation, 5 start
        /// position, 6 end position, 7 the effect entity. Other ids give an empty param.
        /// </summary>
        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam RESULT = new CommonActionParam();
            switch (id)
            {
                case 1:
                    RESULT = mEffect.Transform.position;
                    break;
                case 2:
                    RESULT = Model.DeltaPosition;
                    break;
                case 3:
                    RESULT.O = this;
                    break;
                case 4:
                    RESULT = startRot;
                    break;
                case 5:
                    RESULT = startPos;
                    break;
                case 6:
                    RESULT = endPos;
                    break;
                case 7:
                    RESULT.O = mEffect;
                    break;
                default:
                    break;

            }
            return RESULT;
        }


        public override KBaseAction CalculateParentAction(KBaseAction parentAction, KBaseAction fowardAction)
        {
            if (Model.PutInActionRoot)
            {
                return KCache.ActionRoot;
            }
            return base.CalculateParentAction(parentAction,fowardAction);
        }


        /// <summary>
        /// mEffect is only dropped here, not released. Release is done by ReleaseEffect, which
        /// OnBeforeReset and FinishedHandle call.
        /// </summary>
        protected override void Reset()
        {
            base.Reset();
            mDuration = LFixed.zero;
            mEffect = null;

            ShadowMoveGap = Vec3.zero;
            ShadowMoveCount = LFixed.zero;
            TempMoveCount = LFixed.zero;
            sumTime = LFixed.zero;
            mForceStop = false;
            tempTime = LFixed.zero;
        }

        /// <summary>
        /// Fires event 3 and releases the appear, tail and main effects.
        /// </summary>
        protected override void OnBeforeReset()
        {
            EventTiming(3, null);
            ReleaseEffect();
        }


        #region Stop
        /// <summary>
        /// Sets mForceStop, which the next UpdateSelf handles through FinishedHandle.
        /// </summary>
        void IAction.InvokeStopAction()
        {
            mForceStop = true;
        }
        #endregion
        protected override KActionResult UpdateSelf()
        {
            if (mForceStop)
            {
                FinishedHandle();
                return KActionResult.FINISHED;
            }
            sumTime += GameConfig.FTime;


            // Event 4 fires each time tempTime reaches OnceTime; the counter restarts at zero,
            // dropping any remainder.
            if (Model.NeedCheckOnceTime)
            {
                tempTime += GameConfig.FTime;
                if (tempTime >= Model.OnceTime)
                {
                    tempTime = LFixed.zero;
                    this.EventTiming(4);
                }
            }


            // With a positive MoveExtDis the duration does not end the action; only a stop or the
            // overshoot check does.
            if (Model.MoveExtDis <= LFixed.zero && sumTime >= mDuration)
            {
                FinishedHandle();
                return KActionResult.FINISHED;
            }


            if (mEffect != null)
            {
                // Stepping continues past ShadowMoveCount, carrying the effect beyond endPos. With
                // step 0.5 and MoveExtDis 2 at equal heights, the check passes five frames after
                // endPos is reached.
                TempMoveCount += LFixed.one;

                mEffect.Transform.position += ShadowMoveGap;
                if (TempMoveCount > ShadowMoveCount)
                {
                    if (Vec3.Distance(mEffect.Transform.position, endPos) > Model.MoveExtDis)
                    {
                        // This path returns FINISHED without calling FinishedHandle, so event 1
                        // does not fire here.
                        return KActionResult.FINISHED;
                    }
                }
            }


            return KActionResult.CONTINUE;
        }

        /// <summary>
        /// Fires event 1, then releases all effects.
        /// </summary>
        private void FinishedHandle()
        {
            EventTiming(1, null);
            ReleaseEffect();
        }

        /// <summary>
        /// Cancels a pending appear timer and sets its id to -1, so a repeat call skips the cancel.
        /// The tail is detached from mEffect and given its config duration, and a zero duration
        /// hides its display at once. The tail reference is then dropped so a later Start creates a
        /// new one.
        /// </summary>
        public void ReleaseEffect()
        {
            if (AppearEffectTimeout >= 0) RemoveTimeout(AppearEffectTimeout);
            AppearEffectTimeout = -1;
            ReleaseSkillEntity(ref mAppearEffect,Model.ImmediatelyRelease);
            if (mTailAttachEffect != null)
            {
                mTailAttachEffect.mAttachEntity = null;
                LFixed ti = Model.SkillEffectConfigDic[Model.TailEffect].Duration;
                mTailAttachEffect.SetDuring(ti);
                mTailAttachEffect.SetDestoryImmediately(Model.ImmediatelyRelease);
                if (ti == LFixed.zero)
                {
                    mTailAttachEffect.GetEffect().KDisplay.SetActive(false);
                }
                mTailAttachEffect = null;
            }

            ReleaseSkillEntity(ref mEffect, Model.ImmediatelyRelease);
        }

        #endregion

    }
}
