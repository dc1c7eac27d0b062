/*
 * Shows an instant bullet effect from a start point to a target, and raises a hit timing after a
 * travel time. InitParam resolves the start position and target, optionally snaps the start to
 * terrain height, and offsets it along the fire direction. It then creates the effect entity and
 * attaches it to the caster and the target. UpdateSelf adds frame time, raises READY_MOVE once the
 * travel time is passed, and finishes when that hit has happened and the effect is done. With
 * WaitEffectEnd, a timer for the effect's duration releases the effect and marks it done; Reset
 * releases it too.
 */
using System;
using UnityEngine;

namespace DRALEBEX {
    public class KOpMomentBullet : KBaseAction {
        public MomentBulletActionInfo Model;
        private Vec3 startPos;
        private KernalEntity target;
        private KernalEntity mEffect;
        private LFixed sumTime;
        private bool isEffectFinish;
        private bool isHit;
        private LFixed mTotalTime;
        private System.Action<ITimerContext> mEffectFinish;

        //Model初始化
        public KOpMomentBullet() {
            Model = new MomentBulletActionInfo();
            SetEditorInfo(Model);
            mEffectFinish = new System.Action<ITimerContext>(EffectFinish);
        }

        //行动名创建注册
        public static void SetUp(KActionReflector R) {
            R.Regist<KOpMomentBullet>(E_KActionType.KOpMomentBullet, "瞬间指向弹道");
        }

        protected override void OnEditorInfoChange() {
            Model = EditorInfo as MomentBulletActionInfo;
        }

        //初始化
        protected override void Start(KBaseAction prevNode) {
            base.Start(prevNode);
            InitParam(prevNode);
        }

        private void InitParam(KBaseAction parent) {
            SetParamValue_Vec3(parent, Model.StartPos, out startPos);
            this.SetParamValue(parent, Model.Target, out target);
            // Without a target, no effect is created and UpdateSelf finishes on its first call.
            if (target == null) return;
            if (Model.Start_RemoveY) {
                // Only the height is replaced, using the map height at the start point's x and z.
                startPos.y = KBaseAction.KCache.Scene.mMapHypsogramInfo.GetHeight(startPos.x, startPos.z);
            }
            Rot rot = new Rot(SkillInfo.mFireDir);
            // The offset is rotated by the skill's fire direction, so it is relative to the firing
            // facing.
            startPos += rot * Model.StartDelta_V3;
            mEffect = KBaseAction.KCache.Factory.CreateSkillEntity(Model.Effect, Model.Effect2, SkillInfo.GetCasterSkinID, SkillInfo.Entity.Model.TeamID, SkillInfo.Entity, true, false, false, false, false);
            mEffect.Transform.position = startPos;
            if (Model.IsAttachToCreator) {
                mEffect.AttachTo(SkillInfo.Entity, Vec3.zero, Rot.identity, (byte)BasePosBuilder.EBasePos.BODY, (byte)BonePosBuilder.EBone.CAMERA);
            }
            if (Model.Target_Middle) {
                mEffect.AttachTo2(target, 3);
            } else {
                mEffect.AttachTo2(target, (int)BasePosBuilder.EBasePos.BODY | (int)BonePosBuilder.EBone.BIP_SPINE2);
                mEffect.AttachData2.SetPos(Model.TargetDelta_V3);
            }
            if (Model.UseDynamicTime) {
                // For example, a distance of 5 with MaxDistance 10 and time 0.4 gives a travel
                // time of 0.2, so nearer targets are hit sooner.
                LFixed tdis = (target.Transform.position - startPos).fastMagnitude;
                mTotalTime = tdis / Model.MaxDistance * Model.time;
            } else {
                mTotalTime = Model.time;
            }
            if (Model.WaitEffectEnd) {
                SetTimeout(mEffectFinish, Model.SkillEffectConfigDic[Model.Effect].Duration);
            } else {
                // With no wait, the action finishes as soon as the hit is raised.
                isEffectFinish = true;
            }
            // sumTime is cleared here, not in Reset. The early return above skips this, but
            // UpdateSelf then exits before reading it.
            sumTime = LFixed.zero;
        }

        /// <summary>
        /// Id 1 gives the start position, 2 the target, and 3 the target's current position plus
        /// TargetDelta_V3; other ids give an empty parameter.
        /// </summary>
        public override CommonActionParam GetParentActionParam(int id) {
            CommonActionParam result = new CommonActionParam();
            switch (id) {
            case 1: result = (CommonActionParam)startPos; break;
            case 2: result.O = target; break;
            case 3:
                Vec3 pos = target.Transform.position;
                pos += Model.TargetDelta_V3;
                result = (CommonActionParam)pos;
                break;
            }
            return result;

        }

        //重置
        protected override void Reset() {
            base.Reset();
            ReleaseSkillEntity(ref mEffect, true);
            isEffectFinish = false;
            isHit = false;
            target = null;
            startPos = Vec3.zero;
            mTotalTime = LFixed.zero;
        }

        //行动执行
        protected override KActionResult UpdateSelf() {
            if (target == null) return KActionResult.FINISHED;
            sumTime += GameConfig.FTime;
            // The strict comparison raises the hit on the first update where elapsed time exceeds
            // the total, and only once because of isHit.
            if (sumTime > mTotalTime && !isHit) {
                isHit = true;
                EventTiming((int)EventWhen.READY_MOVE);
            }
            if (isHit && isEffectFinish) {
                return KActionResult.FINISHED;
            } else {
                return KActionResult.CONTINUE;
            }
        }

        private void EffectFinish(ITimerContext ti) {
            isEffectFinish = true;
            // The effect is released as soon as its duration ends, before the action itself
            // finishes.
            ReleaseSkillEntity(ref mEffect, true);
        }
    }
}
