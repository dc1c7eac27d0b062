/*
 * Scales a target's model up to a zoom factor and back, ending when a timer fires. Start resolves
 * the target and arms a timeout for the total Time. It also copies the total time, zoom scale and
 * ramp length ChangeTime. Each update, ScaleSchedule advances the elapsed time and sets a uniform
 * scale that ramps in over ChangeTime, holds, and ramps out over the last ChangeTime before Time.
 */
using System;
using UnityEngine;

namespace DRALEBEX {
    //模型缩放
    public class KOpModelScale : KBaseAction {
        public ModelScaleActionInfo Model;
        private KernalEntity mTarget;
        private bool mIsOver;
        private LFixed mSumTime;
        private LFixed mZoomScale;
        private LFixed mScaleScheduleMaxTime;
        private LFixed mScaleScheduleTime;
        private System.Action<ITimerContext> mTimeout;

        //Model初始化
        public KOpModelScale() {
            Model = new ModelScaleActionInfo();
            SetEditorInfo(Model);
            mTimeout = new System.Action<ITimerContext>(Timeout);
        }

        //行动名创建注册
        public static void SetUp(KActionReflector R) {
            R.Regist<KOpModelScale>(E_KActionType.KOpModelScale, "模型缩放");
        }

        protected override void OnEditorInfoChange() {
            Model = EditorInfo as ModelScaleActionInfo;
        }

        //初始化
        protected override void Start(KBaseAction prevNode) {
            base.Start(prevNode);
            InitParam(prevNode);
            mIsOver = false;
            SetTimeout(mTimeout, Model.Time);
            mSumTime = Model.Time;
            mZoomScale = Model.ZoomScale;
            mScaleScheduleMaxTime = Model.ChangeTime;
            mScaleScheduleTime = LFixed.zero;
        }

        private void InitParam(KBaseAction parent) {
            this.SetParamValue(parent, Model.Target, out mTarget);
        }

        /// <summary>
        /// Whatever id a child asks for, it gets an empty parameter.
        /// </summary>
        public override CommonActionParam GetParentActionParam(int id) {
            CommonActionParam result = new CommonActionParam();
            return result;
        }

        //重置
        protected override void Reset() {
            base.Reset();
            // If a target is set, its scale is restored to one.
            if (mTarget != null) {
                mTarget.Transform.localScale = Vec3.one;
            }
            mTarget = null;
            mIsOver = false;
        }

        //行动执行
        protected override KActionResult UpdateSelf() {
            ScaleSchedule(GameConfig.FTime);
            if (mIsOver) return KActionResult.FINISHED;
            else return KActionResult.CONTINUE;
        }

        private void ScaleSchedule(LFixed t) {
            mScaleScheduleTime += t;
            // p1 is progress into the ramp-in and p2 is time left before Time, both in ChangeTime
            // units; the smaller one drives the scale.
            LFixed p1 = mScaleScheduleTime / mScaleScheduleMaxTime;
            LFixed p2 = (mSumTime - mScaleScheduleTime) / mScaleScheduleMaxTime;
            p1 = LFixed.Min(p1, p2);
            // For example, with Time 2, ChangeTime 0.5 and zoom 2: at 0.25, p1 is 0.5 and the
            // scale is 1.5. At 1.0 both are 2, clamped to 1, giving scale 2. At 1.75, p2 is 0.5
            // and the scale is 1.5.
            if (p1 > LFixed.one) {
                p1 = LFixed.one;
            } else if (p1 < LFixed.zero) {
                p1 = LFixed.zero;
            }
            // This blends linearly from scale 1 at p1 = 0 to ZoomScale at p1 = 1.
            LFixed str = (1 - p1) + p1 * mZoomScale;
            if (mTarget != null) {
                mTarget.Transform.localScale = str * Vec3.one;
            }
        }

        private void Timeout(ITimerContext ti) {
            // The timer only sets the flag, so the action finishes on the next UpdateSelf, after
            // one more scale step.
            mIsOver = true;
        }
    }
}
