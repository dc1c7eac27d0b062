/*
 * Shows an effect for a set time and then finishes. Start reads the position, rotation, an
 * optional existing effect and a disappear flag from the previous node, and creates the effect if
 * none was given. It starts a timeout that uses either the configured end time or the effect's own
 * resource duration. Each update then changes the effect's uniform scale by a fixed per-frame step
 * from StartScale toward EndScale. Once the timeout sets mIsFinished, the action fires START_2 and
 * finishes. Reset restores the scale, replays animation 0 and releases the effect.
 */
using UnityEngine;
using TBL;
using X_SkillResConfig = TBL.X_SkillResConfig;

namespace DRALEBEX
{

    public class KOpEffectDelayEnd : KBaseAction
    {

        // 可编辑类
        public EffectDelayEndActionInfo Model;
        private KernalEntity mEffect;

        private Vec3 mEffectPos;
        private Rot mRot;

        /// <summary>
        /// How long the effect stays, from config or from the effect's resource table.
        /// </summary>
        private LFixed mEndTime = LFixed.zero;

        /// <summary>
        /// Set by the timeout or by the disappear flag from the previous node; either way the next
        /// update fires START_2 and finishes.
        /// </summary>
        private bool mIsFinished;

        /// <summary>
        /// Scale change applied on every update, worked out in Start.
        /// </summary>
        private LFixed mScaleGap = LFixed.zero;
        private LFixed mTempScale = LFixed.zero;
        
        /// <summary>
        /// Created once in the constructor, so each SetTimeout call reuses one delegate.
        /// </summary>
        System.Action<ITimerContext> mOnTimeout;
        public KOpEffectDelayEnd()
        {
            Model = new EffectDelayEndActionInfo();
            this.SetEditorInfo(Model);
            mOnTimeout = OnTimeout;
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpEffectDelayEnd>(E_ActionFactoryID.EFFECT_DELAY_END, "特效播放延时结束");
        }

        protected override void OnEditorInfoChange()
        {
            this.Model = this.EditorInfo as EffectDelayEndActionInfo;
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            InitParam(prevNode);

            // When the previous node says the effect is gone, no effect, animation or timer is
            // started.
            if (!mIsFinished)
            {
                PlayEffect();

                PlayAnimation(Model.AnimatorIndex);
                
                //如果配置特效持续时间 那么以此为准 先以最大持续时间
                if (Model.UseEffectConfigTime)
                {
                    if (mEffect != null)
                    {
                        // Turns the effect's resource id into a path and then a sub name, which
                        // keys the skill resource table that holds the duration.
                        string effectPath = StringExt.IntToPath((short)mEffect.KDisplay.ResID);
                        string effectName = KCache.PathSubStrManager.GetSubName(effectPath);
                        X_SkillResConfig.Data.Values values = X_SkillResConfig.Data.map[effectName];
                        mEndTime = values.during.ToFix();
                    }
                }                
                else
                {
                    // Without the resource option the configured end time is used, also when no
                    // effect exists.
                    mEndTime = Model.EndTime.ToFix();
                }

                SetTimeout(mOnTimeout, mEndTime);

                mScaleGap = Model.EndScale.ToFix() - Model.StartScale.ToFix();
                mTempScale = Model.StartScale.ToFix();
                // With a gap of zero no division happens and the scale stays at StartScale.
                if (mScaleGap != 0)
                {
                    // An end time of zero makes frameCount zero and the next division by zero.
                    int frameCount = (mEndTime / GameConfig.FTime).ceil;
                    // For example, scale 1 to 2 over 0.5 with FTime 0.1 gives 5 frames and a step
                    // of 0.2 per frame.
                    mScaleGap /= frameCount.ToFix();
                    mTempScale = Model.StartScale.ToFix();
                }
            }
        }

        /// <summary>
        /// Reads the position, rotation, an optional ready-made effect and the disappear flag from
        /// the previous node.
        /// </summary>
        void InitParam(KBaseAction parent)
        {
            SetParamValue_Vec3(parent, Model.OriginPos, out mEffectPos);
            SetParamValue_Rot(parent, Model.OriginRot, out mRot);

            if (StringExt.Filled(Model.OriginEffect))
            {
                // When an effect is handed over, PlayEffect places it instead of creating a new
                // one.
                this.SetParamValue(parent, Model.OriginEffect, out mEffect);
            }

            if (StringExt.Filled(Model.OriginIsDisappear))
            {
                SetParamValue_Bool(parent, Model.OriginIsDisappear, out mIsFinished);
            }
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            var p = new CommonActionParam();
            switch (id)
            {
                case (int)ActionParamTypeID.POSITION_1:
                    p = mEffectPos;
                    break;
                default:
                    break;
            }

            return p;
        }

        private void OnTimeout(ITimerContext ti)
        {
            mIsFinished = true;
        }

        private void PlayEffect()
        {
            if (mEffect == null && Model.EffectName.Filled())
            {
                mEffect = KCache.Factory.CreateSkillEntity(Model.EffectName,
                                                      skinId: SkillInfo.GetCasterSkinID,
                                                      teamID: SkillInfo.Entity.Model.TeamID,
                                                      skillEnt: SkillInfo.Entity,
                                                      needAudio: Model.UseEffectAudio);
            }

            if (mEffect != null)
            {
                mEffect.Transform.position = mEffectPos;
                mEffect.Transform.rotation = mRot;
                // Starts at StartScale, the same value the per-frame scaling starts from.
                mEffect.Transform.localScale = Vec3.one * Model.StartScale;
            }
        }

        private void PlayAnimation(int actionIndex)
        {            
            // An index of -1 means no animation; the effect must also have animator use turned on.
            if (mEffect != null && Model.UseAnimatorEffect && (actionIndex != -1))
            {
                mEffect.KDisplay.PlayEffectAnim(actionIndex);
            }
        }

        protected override void Reset()
        {
            base.Reset();
            ResetEffect();
            ReleaseSkillEntity(ref mEffect);
            mEndTime      = LFixed.zero;
            mIsFinished   = false;
        }

        /// <summary>
        /// Scales every frame until the timeout marks the action finished.
        /// </summary>
        protected override KActionResult UpdateSelf()
        {
            if (mIsFinished)
            {
                EventTiming((int)E_ChildActionTiming.START_2);
                return KActionResult.FINISHED;
            }

            PlayScale();

            return KActionResult.CONTINUE;
        }

        void PlayScale()
        {
            if (mEffect != null)
            {
                // The step is added on every update, with no clamp, until the timeout ends the
                // action.
                mTempScale += mScaleGap;
                mEffect.Transform.localScale = Vec3.one * mTempScale;
            }            
        }


        /// <summary>
        /// Puts the effect back to unit scale and animation 0 before Reset releases it.
        /// </summary>
        private void ResetEffect()
        {
            if (mEffect != null)
            {
                mEffect.Transform.localScale = Vec3.one;
                PlayAnimation(0);
            }
        }
    }
}
