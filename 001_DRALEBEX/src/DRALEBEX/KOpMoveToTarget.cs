/*
 * Moves the skill's own entity toward a tracked target each update, turning it to face the
 * direction of travel on the horizontal plane. Start registers for the commands in InterestEvents,
 * resolves the target, raises READY_MOVE and takes the move speed; Reset unregisters them. If the
 * target dies, the entity heads for the point where it died. Once within 0.3 of that point, it
 * raises ON_MOVE_END, dispatches "13" and sets the timeout flag. Any timeout makes the next update
 * dispatch "1", raise ON_MOVE_ONE_END once and finish. ReachedTarget, called through
 * IYingMoveContext, finishes it without either.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX {

    public class KOpMoveToTarget : KBaseAction, IYingMoveContext {
        public MoveToTargetActionInfo Model;

        private KernalEntity mTracingTarget;
        private bool mHasBeenTimeout;
        private bool mHasBeenStopped;
        private bool mTriggered;
        private Vec3 mPos;
        private bool mTargetDead;
        private Vec3 mDeadPos;
        private LFixed mMoveSpeed = LFixed.zero;

        // Margin = 0.3 * 0.3;
        private LFixed _03 = LFixed._03,  Margin = Fix.ToFix(0.3) * Fix.ToFix(0.3);

        // "1"是光之左手的技能超时销毁标志; 3是位置交换，召唤物死亡后技能直接结束"3"
        // "13"是影分身召唤物死亡碰撞检测后技能结束
        string[] InterestEvents = new string[] { "1", "3", "13" };

        //Model初始化
        public KOpMoveToTarget() {
            Model = new MoveToTargetActionInfo();
            SetEditorInfo(Model);
        }

        //行动名创建注册
        public static void SetUp(KActionReflector R) {
            R.Regist<KOpMoveToTarget>(E_KActionType.KOpMoveToTarget, "影分身移动分身");
        }

        protected override void OnEditorInfoChange() {
            Model = EditorInfo as MoveToTargetActionInfo;
        }

        //初始化
        protected override void Start(KBaseAction parent) {
            base.Start(parent);
            // Registration is paired with the SetEvents(false) call in Reset.
            SetEvents(true);
            mHasBeenTimeout = false;
            mHasBeenStopped = false;
            KSharedStatus vo = SkillInfo.mParent.GetVO();
            mTargetDead = false;
            this.SetParamValue(parent, Model.ParamTracingTarget, out mTracingTarget);
            EventTiming((int)EventWhen.READY_MOVE);

            mMoveSpeed = Model.MoveSpeed;
        }

        /// <summary>
        /// Id 1 hands children this action as its IYingMoveContext, and id 2 gives the position
        /// recorded at the latest update.
        /// </summary>
        public override CommonActionParam GetParentActionParam(int id) {
            CommonActionParam result = new CommonActionParam();
            switch (id) {
            case 1:
                result.O = this;
                break;
            case 2:
                result = (CommonActionParam)mPos;
                break;
            }
            return result;
        }

        //重置
        protected override void Reset() {
            base.Reset();
            SetEvents(false);
            mHasBeenTimeout = false;
            mHasBeenStopped = false;
            mTracingTarget = null;
            mTargetDead = false;
            mTriggered = false;
            mMoveSpeed = LFixed.zero;
        }

        //行动执行
        protected override KActionResult UpdateSelf() {
            // Recorded first on every update, so id 2 always gives the entity's position as of the
            // current update.
            mPos = SkillInfo.Entity.Transform.position;

            if (mHasBeenTimeout) {
                // If this command comes back to this action's OnMessage, it only sets the same
                // flag again, and OnTrigger's guard stops a second ON_MOVE_ONE_END.
                SkillInfo.Entity.KNotifier.DispatchCmd("1");
                OnTrigger();
                return KActionResult.FINISHED;
            } else if (mHasBeenStopped) {
                return KActionResult.FINISHED;
            } else {
                MoveToTarget();
            }
            return KActionResult.CONTINUE;
        }

        public override void OnMessage(ref EventArgumentsF e) {
            switch (e.type) {
            case "1":
            case "3":
            case "13":
                // Each of the three commands is treated as a timeout, so the next update takes the
                // finishing path.
                mHasBeenTimeout = true;
                OnTrigger();
                break;
            default:
                break;
            }
        }

        private void SetEvents(bool add) {
            var nt = SkillInfo.Entity.KNotifier;
            for (int i = 0, len = InterestEvents.Length; i < len; i++) {
                if (add) {
                    nt.Regist(InterestEvents[i], this);
                } else {
                    nt.Remove(InterestEvents[i], this);
                }
            }
        }

        private void OnTrigger() {
            // The guard keeps ON_MOVE_ONE_END to a single raise per run, however many times it is
            // reached; Reset clears it.
            if (mTriggered) return;
            mTriggered = true;

            EventTiming((int)EventWhen.ON_MOVE_ONE_END);
        }

        private void MoveToTarget() {
            if (mTracingTarget == null) return;

            var target = mTracingTarget;
            if (target == null) return;

            // The death position is captured only once. Later updates head for that fixed point,
            // even if the body moves.
            if (target.Model.HP.IsDead && !mTargetDead) {
                mTargetDead = true;
                mDeadPos = target.Transform.position;
            }
            if (mTargetDead) {
                MoveToTargetPos(ref mDeadPos);
                return;
            } else {
                Vec3 tpos = target.Transform.position;
                MoveToTargetPos(ref tpos);
            }
        }

        private void MoveToTargetPos(ref Vec3 targetPos) {
            var host = SkillInfo.Entity;
            var tran = host.Transform;
            var pos = tran.position;

            Vec3 direction = targetPos - pos;
            // Height is dropped before normalizing, so the facing angle and the step depend only
            // on horizontal direction; the entity's own height is kept.
            direction.y = 0;
            direction.Normalize();
            int angle = Vec3.CalAngle2(ref direction);

            tran.rotation = new Rot(angle);
            // For example, a speed of 6 and a frame time of 0.05 move the entity 0.3 units per
            // update.
            pos += direction * mMoveSpeed * GameConfig.FTime;

            tran.position = pos;

            // Only a dead target can end the move by arrival here; a living target is followed
            // until a command or ReachedTarget stops it.
            if (mTargetDead) {
                Vec3 mm = pos - mDeadPos;
                mm.y = 0;
                if (mm.fastSqrMagnitude <= Margin) {
                    EventTiming((int)EventWhen.ON_MOVE_END);
                    SkillInfo.Entity.KNotifier.DispatchCmd("13");
                    // The action does not finish here; the flag makes the next UpdateSelf dispatch
                    // "1" and finish.
                    mHasBeenTimeout = true;
                }
            }
        }

        #region IYingMoveContext 成员
        public Vec3 GetPos() {
            return SkillInfo.Entity.Transform.position;
        }

        /// <summary>
        /// This reports only the ReachedTarget stop, not a timeout.
        /// </summary>
        public bool HasBeenFinished() {
            return mHasBeenStopped;
        }

        public void ReachedTarget() {
            mHasBeenStopped = true;
        }
        #endregion
    }
}
