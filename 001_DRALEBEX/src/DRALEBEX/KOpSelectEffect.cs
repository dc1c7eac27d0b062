/*
 * Shows one effect chosen by an index, hands it over between consecutive runs, and keeps it alive
 * until a buff disappears or a stop is requested. Each start looks up the previous instance stored
 * under the OpSelectEffect key of the user status. If the index is unchanged it takes over that
 * instance's effect; otherwise it stops the old instance and creates the effect listed at the new
 * index, attached to a follow target or placed at a computed position. UpdateSelf finishes,
 * raising event 1, once the follow target lacks CheckBuffId or a stop flag is set, and moves an
 * unbound effect onto the follow target each tick. Reset releases whatever effect this instance
 * still owns and clears the status slot if it still points here.
 */
using System;

namespace DRALEBEX
{
    public class KOpSelectEffect : KBaseAction, IAction
    {
        /// <summary>
        /// Key of the user status slot that holds the most recently started instance.
        /// </summary>
        public const string OpSelectEffect = "OpSelectEffect";
        public SelectEffectActionInfo Model;

        private LFixed ScaleSize = LFixed.zero;
        private LFixed mScaleSpeed = LFixed.zero;
        KernalEntity followTarget;
        /// <summary>
        /// 特效的跟随目标
        /// </summary>
        KernalEntity followShowTarget;
        Vec3 startPos;
        Rot startRot;

        /// <summary>
        /// Owned by this instance until a later instance with the same index takes it over; that
        /// clears this field, so Reset does not release the effect.
        /// </summary>
        KernalEntity mEffect;
        LFixed sumTime;

        /// <summary>
        /// Read from the ShowEffectIndex parameter: 1 selects the first resource, and 0 means no
        /// effect.
        /// </summary>
        public int effectIndex;

        /// <summary>
        /// Set by ForceFinised, ForceStop and InvokeStopAction, and acted on in the next
        /// UpdateSelf.
        /// </summary>
        bool mForceStop;

        public KOpSelectEffect()
        {
            Model = new SelectEffectActionInfo();
            this.SetEditorInfo(Model);
        }

        public static new void SetUp(KActionReflector R)
        { R.Regist<KOpSelectEffect>(E_KActionType.KOpSelectEffect, "根据条件选择一个特效"); }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as SelectEffectActionInfo;
        }

        //-------------------------------------------- override
        void ForceFinised()
        {
            mForceStop = true;
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);

            KUserStatus userStatus = SkillInfo.GetUserStatus();
            // The previous instance, if any, whose effect and index are compared with this start.
            KOpSelectEffect dieAsyncPlayEffectOp = userStatus[OpSelectEffect] as KOpSelectEffect;

            int oldEffectIndex = 0;
            if (dieAsyncPlayEffectOp != null)
            {
                // The old effect is borrowed provisionally and kept only on the same-index path.
                this.mEffect = dieAsyncPlayEffectOp.mEffect;
                oldEffectIndex = dieAsyncPlayEffectOp.effectIndex;
            }

            // 尽量缓存
            userStatus[OpSelectEffect] = this;

            this.effectIndex = 0;
            InitParam(prevNode);

            string res = string.Empty;
            // Same index: the running effect is kept, and the old instance's field is cleared so
            // its Reset does not release it. With no previous instance both indexes are 0, so this
            // path returns with no effect.
            if (this.effectIndex == oldEffectIndex)
            {
                if (dieAsyncPlayEffectOp != null)
                {
                    dieAsyncPlayEffectOp.mEffect = null;
                }
                EventTiming(2, null);
                return;
            }
            else if (this.effectIndex > 0)
            {
                // The index is clamped to the last resource: an index of 3 with two resources
                // gives min(2, 1) = 1, the second entry. An empty list uses the fixed fallback
                // name.
                int index = System.Math.Min(this.effectIndex - 1, this.Model.mSkillRes.Count - 1);
                res = Model.mSkillRes.Count == 0 ? "Empty_Skill_Res" : this.Model.mSkillRes[index];
            }

            // A different index replaces the old effect. The old instance is told to finish and
            // keeps ownership of its effect, so this instance drops the borrowed reference.
            if (null != dieAsyncPlayEffectOp)
            {
                dieAsyncPlayEffectOp.ForceFinised();
                this.mEffect = null;
            }

            // A zero or negative index leaves res empty, so nothing is created and the action only
            // raises event 2.
            if (ExtensionMethods.IsNullOrEmpty(res))
            {
                EventTiming(2, null);
                return;
            }
            var resFile = ExtensionMethods.IsNullOrEmpty(res) ? "Empty_Skill_Res" : res;
            this.mEffect = KCache.Factory.CreateSkillEntity(resFile, SkillInfo.GetCasterSkinID, SkillInfo.Entity.Model.TeamID, SkillInfo.Entity);
            if (followShowTarget != null)
            {
                mEffect.SetTraceTarget(followShowTarget.Transform);
            }

            bool calPos = true;
            if (followTarget != null)
            {
                calPos = false;
                KLogicTransform t = followTarget.Transform;

                // Checks run in order, so a non-negative BindPointIndex with a BODY_6 or BODY_2
                // height uses BindPointIndex + 100 instead of those attach points. ATTACH_POINT
                // uses the index unchanged.
                byte at_point;
                if (Model.HightType == EffectHightType.MIDDLE)
                {
                    at_point = AttachPointConvertor.ToInt(E_AttachPoint.BODY_2);
                }
                else if (Model.HightType == EffectHightType.FIRE)
                {
                    at_point = AttachPointConvertor.ToInt(E_AttachPoint.FIRE);
                }
                else if (Model.HightType == EffectHightType.ATTACH_POINT)
                {
                    at_point = (byte)Model.BindPointIndex;
                }
                else if (Model.BindPointIndex >= 0)
                {
                    at_point = (byte)(Model.BindPointIndex + 100);
                }
                else if (Model.HightType == EffectHightType.BODY_6)
                {
                    at_point = AttachPointConvertor.ToInt(E_AttachPoint.BODY_6);
                }
                else if (Model.HightType == EffectHightType.BODY_2)
                {
                    at_point = AttachPointConvertor.ToInt(E_AttachPoint.BODY_2);
                }
                else
                {
                    at_point = AttachPointConvertor.ToInt(E_AttachPoint.NULL);
                }

                // Attach mode is 2 when NotAttachToTarget is set, otherwise 3 for NotFollowRot,
                // otherwise 4 for AttachToTarget, and 0 when none is set; earlier flags take
                // precedence.
                byte fly = 0;
                if (Model.NotAttachToTarget)
                {
                    fly = 2;
                }
                else if (Model.NotFollowRot)
                {
                    fly = 3;
                }
                else if (Model.AttachToTarget)
                {
                    fly = 4;
                }
                Vec3 offset = Model.DeltaPosition;
                mEffect.AttachTo(followTarget, offset.x, offset.y, offset.z, at_point, fly, true);

                if (startRot.Angle != 0)
                {
                    mEffect.Transform.rotation = startRot;
                }
            }
            else if (startRot.Angle != 0)
            {
                mEffect.Transform.rotation = startRot;
            }

            // Runs only without a follow target. CONST forces height 0, FLOOR samples the terrain
            // at x and z, other types keep the parameter's height, and DeltaPosition is rotated by
            // startRot before being added.
            if (calPos)
            {
                switch (Model.HightType)
                {
                    case EffectHightType.CONST:
                        startPos.y = LFixed.zero;
                        break;
                    case EffectHightType.FLOOR:
                        startPos.y = KCache.Scene.mMapHypsogramInfo.GetHeight(startPos.x, startPos.z);
                        break;
                    default:
                        break;
                }
                startPos += startRot * Model.DeltaPosition;
                this.mEffect.Transform.position = startPos;
                if (startRot.Angle != 0)
                {
                    this.mEffect.Transform.rotation = startRot;
                }
            }

            sumTime = LFixed.zero;
            // Event 2 is raised on every path through Start, including the early returns.
            EventTiming(2, null);
        }

        private void InitParam(KBaseAction parent)
        {
            if (StringExt.Filled(Model.FollowTarget))
                this.SetParamValue<KernalEntity>(parent, Model.FollowTarget, out this.followTarget);

            if (StringExt.Filled(Model.ShowEffectIndex))
            { SetParamValue_Int(parent, Model.ShowEffectIndex, out effectIndex); }

            if (StringExt.Filled(Model.StartPos))
            { SetParamValue_Vec3(parent, Model.StartPos, out startPos); }
            else { startPos = Vec3.zero; }

            if (StringExt.Filled(Model.StartRot))
            { SetParamValue_Rot(parent, Model.StartRot, out startRot); }
            else { startRot = Rot.identity; }

            // mDeltaAngle is added to the resolved rotation, or to the identity rotation when no
            // StartRot parameter is given.
            if (Model.mDeltaAngle != 0)
            { startRot = new Rot(startRot.Angle + Model.mDeltaAngle); }
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam ret = new CommonActionParam();

            switch (id)
            {
                case 1:
                    // Left empty when no effect was created (the same-index or empty-resource
                    // paths).
                    if (mEffect != null)
                        ret = mEffect.Transform.position;
                    break;
                case 3:
                    ret.O = followTarget;
                    break;
                case 4:
                    ret = Vec3.zero;
                    break;
                case 5:
                    ret.O = this;
                    break;
                case 6:
                    ret = startRot;
                    break;
                // Parameter 7 returns startPos after the height and offset adjustments, which only
                // happen when there is no follow target.
                case 7:
                    ret = startPos;
                    break;
                default:
                    break;
            }

            return ret;
        }

        public override KBaseAction CalculateParentAction(KBaseAction parentAction, KBaseAction fowardAction)
        {
            // PutInActionRoot makes the action run under the global action root instead of the
            // supplied parent.
            if (Model.PutInActionRoot)
                return KCache.ActionRoot;
            else
                return base.CalculateParentAction(parentAction, fowardAction);
        }

        protected override void Reset()
        {
            base.Reset();

            // remove effect
            KUserStatus userStatus = SkillInfo.GetUserStatus();
            KOpSelectEffect dieAsyncPlayEffectOp = userStatus[OpSelectEffect] as KOpSelectEffect;
            // The slot is cleared only if no newer instance has replaced this one, so a
            // successor's registration survives.
            if (dieAsyncPlayEffectOp == this)
            {
                userStatus[OpSelectEffect] = null;
            }
            // After a handover mEffect is null here, so the effect now owned by the successor is
            // not released.
            ReleaseSkillEntity(ref mEffect, true);
            followTarget = null;
            followShowTarget = null;
            mForceStop = false;

            ScaleSize = LFixed.zero;
            mScaleSpeed = LFixed.zero;
            startPos = Vec3.zero;
            effectIndex = 0;
        }

        protected override void OnBeforeReset()
        {
            // Event 3 fires before the reset; ImmediatelyRelease drops the effect at this point
            // instead of waiting for Reset.
            EventTiming(3, null);
            if (Model.ImmediatelyRelease)
            {
                ReleaseSkillEntity(ref mEffect, true);
            }
        }

        public override void ForceStop()
        {
            base.ForceStop();
            mForceStop = true;
        }

        void IAction.InvokeStopAction()
        {
            mForceStop = true;
        }

        /// <summary>
        /// 检测是否有某Buff
        /// </summary>
        /// <param name="buffid"></param>
        /// <returns></returns>
        bool HaveBuff(int buffid)
        {
            bool f = false;
            KOpBuff buff = GetBuffById(followTarget, buffid);
            if (buff != null)
            {
                f = true;
            }
            return f;
        }

        /// <summary>
        /// 检测Buff与强制中断，并让特效跟随目标的位置
        /// </summary>
        /// <returns></returns>
        protected override KActionResult UpdateSelf()
        {
            // The buff is checked before the stop flag, so a missing buff ends the action even
            // without a stop request. Both exits raise event 1 through FinishedHandle.
            if (!HaveBuff(Model.CheckBuffId))
            {
                FinishedHandle();
                return KActionResult.FINISHED;
            }
            // 如果是强制中断，将会经过此处
            if (mForceStop)
            {
                FinishedHandle();
                return KActionResult.FINISHED;
            }
            else
            {
                sumTime += GameConfig.FTime;

                // 根据英雄的位置实时更新特效的位置
                if (null != followTarget && Model.BindPointIndex < 0)
                {
                    KLogicTransform t = followTarget.Transform;
                    if (null != mEffect)
                    {
                        mEffect.Transform.position = t.position + t.rotation * Vec3.zero;
                    }
                }
            }

            return KActionResult.CONTINUE;
        }

        void FinishedHandle()
        {
            // Finished tiggering
            EventTiming(1, null);
        }
    }
}
