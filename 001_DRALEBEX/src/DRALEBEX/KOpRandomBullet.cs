/*
 * Launches a curved bullet effect from a start position toward a target position or entity.
 * InitParam resolves the positions, flight time and facing. MakeBullet creates the bullet, which
 * follows a curve over flytime, along with an optional tail effect, and arms a timeout of that
 * length. The flight ends when the timeout fires or the skill is force finished. UpdateSelf then
 * fires timing 1 once and finishes. OnBeforeReset and Reset cancel the timeout and release the
 * checker, the bullet and the tail effect.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    public class KOpRandomBullet : KBaseAction
    {
        public KRandomBulletInfo Model;
        /// <summary>
        /// Handle of the flight timeout, or -1 when none is pending.
        /// </summary>
        int RandomBulletTimeOut = -1;
        private System.Action<ITimerContext> mRandomBulletTimeOut;

        /// <summary>
        /// startPos is OriginalStartPos plus the rotated bullet offset. targetPos is where the
        /// bullet is placed when its flight time ends.
        /// </summary>
        private Vec3 OriginalStartPos;
        private Vec3 startPos;
        private Vec3 targetPos;
        private Vec3 direction;
        private Vec3 bulletOffset;
        private Rot bulletRot;
        private LFixed flytime = LFixed.zero;
        /// <summary>
        /// Guards BulletOver so timing 1 fires only once per run.
        /// </summary>
        bool isOver = false;
        private KernalEntity targetEntity;
        /// <summary>
        /// True only after MakeBullet has created the bullet effect. Until then UpdateSelf keeps
        /// returning CONTINUE.
        /// </summary>
        private bool mIsMakeBullet = false;
        /// <summary>
        /// Set when the flight timeout fires or when the skill is force finished.
        /// </summary>
        private bool isMoveFinish;
        public KernalEntity mBulletEffect;
        public KOpAttachEffect mTailAttachEffect;
        private Vec3 mStartPos;
        private KCircleInfo mChecker;

        public KOpRandomBullet()
        {
            Model = new KRandomBulletInfo();
            SetEditorInfo(Model);
            mRandomBulletTimeOut = RandomBulletOver;
        }

        public static void SetUp(KActionReflector reflector)
        {
            reflector.Regist<KOpRandomBullet>(3041, "卓格斯曲线子弹");
        }

        
        /// <summary>
        /// Resolves the start position, flight time and bullet offset from parameters. The target
        /// is TargetPos when set, otherwise TargetEntity's position, otherwise the start position
        /// itself.
        /// </summary>
        void InitParam(KBaseAction parent)
        {
            SetParamValue_Vec3_Y0(parent, Model.StartPos, out OriginalStartPos);
            startPos = OriginalStartPos;
            SetParamValue_Fixed(parent, Model.FlyTime, out flytime);
            bulletOffset = Model.BulletDelta_V3;

            // The offset's y is raised by the caster's current height. For example, a configured y
            // of 1 with the caster at height 0.5 becomes 1.5.
            var casterY = SkillInfo.Entity.Transform.position.y;
            bulletOffset.y += casterY;

            Vec3 tmppos;
            if (StringExt.Filled(Model.TargetPos))
            {
                SetParamValue_Vec3_Y0(parent, Model.TargetPos, out tmppos);
            }
            else if (StringExt.Filled(Model.TargetEntity))
            {
                this.SetParamValue<KernalEntity>(parent, Model.TargetEntity, out targetEntity);
                tmppos = targetEntity.Transform.position;
            }
            else
            {
                tmppos = startPos;
            }

            // The direction is flattened to the XZ plane before it is normalised, so the facing
            // angle comes from x and z only.
            direction = (tmppos - startPos);
            direction.y = LFixed.zero;
            direction.Normalize();
            LFixed angle = Tr.LAngle(direction.x, direction.z);

            bulletRot = new Rot(angle);
            // The offset is expressed in the bullet's facing: it is rotated by bulletRot before
            // being added to the start position.
            startPos += bulletRot * bulletOffset;
            targetPos = tmppos;
        }

        protected override void OnEditorInfoChange()
        {
            base.OnEditorInfoChange();
            Model = EditorInfo as KRandomBulletInfo;
        }

        protected override void Start(KBaseAction prevNode)
        {
            // Parameters must be read before MakeBullet, which uses startPos, targetPos, bulletRot
            // and flytime.
            InitParam(prevNode);
            MakeBullet(null);
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam param = new CommonActionParam();
            switch (id)
            {
                // ID1 gives the current position of the target entity when there is one, or the
                // fixed targetPos otherwise. ID2 gives the bullet entity and ID3 the target
                // entity.
                case (int)PipConst.ReturnID.ID1:
                    {
                        if (targetEntity != null)
                        {
                            param = targetEntity.Transform.position;
                        }
                        else
                        {
                            param = targetPos;
                        }
                    }
                    break;
                case (int)PipConst.ReturnID.ID2:
                    param.O = mBulletEffect;
                    break;

                case (int)PipConst.ReturnID.ID3:
                    param.O = targetEntity;
                    break;
                default:
                    break;
            }
            return param;
        }

        protected override void OnForeceStop()
        {
            base.OnForeceStop();
        }

        protected override KActionResult UpdateSelf()
        {
            if (mIsMakeBullet)
            {
                // A force finished skill ends the flight early and fires timing 9. The
                // isMoveFinish check keeps this from repeating.
                if (!isMoveFinish && SkillInfo.ForceFinished)
                {
                    isMoveFinish = true;
                    EventTiming(9);
                }

                // Whether the flight ended by timeout or by force, BulletOver fires timing 1 once
                // and the action finishes.
                if (this.isMoveFinish)
                {
                    if (!isOver)
                    {
                        isOver = true;
                        BulletOver();
                    }
                    return KActionResult.FINISHED;
                }
            }

            return KActionResult.CONTINUE;
        }

        /// <summary>
        /// Removing the pending timeout keeps RandomBulletOver from running after the reset. With
        /// DestroyImmediate, the bullet is released here rather than in Reset.
        /// </summary>
        protected override void OnBeforeReset()
        {
            if (RandomBulletTimeOut >= 0)
            {
                RemoveTimeout(RandomBulletTimeOut);
                RandomBulletTimeOut = -1;
            }

            if (Model.DestroyImmediate)
            {
                ReleaseSkillEntity(ref mBulletEffect, true);
            }
            
        }

        protected override void Reset()
        {
            base.Reset();
            isMoveFinish = false;
            flytime = LFixed.zero;
            isOver = false;
            mIsMakeBullet = false;
            targetEntity = null;
            // A bullet that still traces a transform has that transform copied into its own and
            // the trace cleared before release.
            if (mBulletEffect != null && mBulletEffect.TraceTransform != null)
            {
                mBulletEffect.Transform.CopyFrom(mBulletEffect.TraceTransform);
                mBulletEffect.SetTraceTarget(null);
            }
            if (mChecker != null)
            {
                mChecker.Release();
                mChecker = null;
            }
            ReleaseSkillEntity(ref mBulletEffect, true);
            // The tail effect is detached and left to run for its configured Duration, or hidden
            // at once when that Duration is zero. The reference is then dropped so the next run
            // creates a new one.
            if (mTailAttachEffect != null)
            {
                mTailAttachEffect.mAttachEntity = null;
                LFixed during = Model.SkillEffectConfigDic[Model.TailEffect].Duration;
                mTailAttachEffect.SetDuring(during);
                mTailAttachEffect.SetDestoryImmediately(Model.DestroyImmediate);
                if (during == LFixed.zero)
                {
                    mTailAttachEffect.GetEffect().KDisplay.SetActive(false);
                }
                mTailAttachEffect = null;
            }
        }

        /// <summary>
        /// Timeout callback at the end of flytime. It marks the move finished and snaps the bullet
        /// to targetPos before telling its display the flight is over.
        /// </summary>
        public void RandomBulletOver(ITimerContext ti)
        {
            isMoveFinish = true;
            if(mBulletEffect != null)
            {
                mBulletEffect.Transform.position = targetPos;
                mBulletEffect.KDisplay.RandomBulletOver();
            }
        }

        /// <summary>
        /// Sets up a circle checker at the start position and facing. Only when BullectEffect is
        /// set does it create the bullet entity, start its curve from startPos to targetPos over
        /// flytime, add the tail effect and arm the flight timeout.
        /// </summary>
        void MakeBullet(ITimerContext ti)
        {
            mChecker = KCircleInfo.Get();
            mChecker.mLogicTransform.position = startPos;
            mChecker.mLogicTransform.rotation = bulletRot;
            mChecker.mLogicTransform.Angle = SkillInfo.mFireDir;
            mChecker.radius = LFixed.Max(LFixed.two, LFixed._01);

            mStartPos = mChecker.mLogicTransform.position;
            mChecker.CalculatePoints();

            if (StringExt.Filled(Model.BullectEffect))
            {
                mBulletEffect = KCache.Factory.CreateSkillEntity(Model.BullectEffect, null, SkillInfo.GetCasterSkinID, SkillInfo.Parent.TeamID, SkillInfo.Entity, true);
                mBulletEffect.SetUseGrassCheck(Model.BullectCheckGrass);
                mBulletEffect.Transform.position = startPos;
                mBulletEffect.Transform.rotation = bulletRot;
                // Unless BulletNotAttach is set, the bullet follows the caster without y. It uses
                // BulletAttachPoint when UseBulletAttachPoint is set, and the FIRE point
                // otherwise.
                if (!Model.BulletNotAttach)
                {
                    mBulletEffect.AttachTo(SkillInfo.Entity, Vec3.zero, Rot.identity, Model.UseBulletAttachPoint ? (byte)Model.BulletAttachPoint : AttachPointConvertor.ToInt(E_AttachPoint.FIRE), AttachInfo.CREATE_FOLLOW_WIDOUT_Y);
                }
                mBulletEffect.SetTraceTarget(null);
                if (mBulletEffect != null)
                {
                    mBulletEffect.KDisplay.RandomBulletStart(flytime, startPos, targetPos, Model.curveYOffset, Model.curveXZOffset);
                }

                // The tail effect is created at most once per run. Reset clears mTailAttachEffect
                // so the next run can make another.
                if (StringExt.Filled(Model.TailEffect) && mTailAttachEffect == null)
                {
                    string comboEffectName = Model.TailEffect;
                    if (StringExt.Filled(comboEffectName))
                    {
                        mTailAttachEffect = CreateAttachTRACING(comboEffectName, LFixed.maxValue, mBulletEffect, AttachPointConvertor.ToInt(E_AttachPoint.NULL), Vec3.zero, Rot.identity, SkillInfo.GetCasterSkinID);
                        if (Model.IsUseTailEffectAttachPoint2)
                        {
                            mTailAttachEffect.GetEffect().AttachTo2(SkillInfo.CasterEntity,AttachPointConvertor.ToInt(Model.TailEffectAttachPoint2));
                        }
                    }
                }
                MakeSkillMoveData(mBulletEffect);
                mIsMakeBullet = true;
                RandomBulletTimeOut = SetTimeout(mRandomBulletTimeOut, flytime);
            }
        }

        /// <summary>
        /// When the skill record's show_minimap_arrow is 1, a pooled event node of type 20 is added
        /// to the entity's event cache. The node carries the bullet entity's id and the skill id.
        /// </summary>
        void MakeSkillMoveData(KernalEntity entity)
        {
            TBL.X_Skill.Data.Values skillRecord = SkillInfo.Record;
            if (skillRecord.show_minimap_arrow == 1)
            {
                var pool = KernalCache.Instance.DataPool;
                var eventData = pool.SkillMovePool.GetNode();
                eventData.SetType(20);
                eventData.SetEntityId(entity.Model.ID);
                eventData.SkillID = SkillInfo.SkillID;
                entity.Model.EventCache.Add(eventData);
            }
        }

        void BulletOver()
        {
            EventTiming(1);
        }
    }
}
