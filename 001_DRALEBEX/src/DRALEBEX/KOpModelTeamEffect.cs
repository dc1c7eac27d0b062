/*
 * Pushes a stacked material onto the caster's display for a fixed time. Start arms a timeout for
 * Model.Time and keeps the returned material stack index. The timer callback flags the action as
 * over, so the next update finishes it. OnBeforeReset cancels the timer, and Reset pops the
 * material using the saved index.
 */
using System;
using UnityEngine;

namespace DRALEBEX {
    public class KOpModelTeamEffect : KBaseAction {
        public ModelTeamEffectActionInfo Model;
        /// <summary>
        /// A value of -1 marks that no timer handle is held; Timeout sets it back once the timer
        /// has fired.
        /// </summary>
        private int mTimeoutInfo = -1;
        private bool mIsOver;
        private int mMaterialIndex;
        private System.Action<ITimerContext> mTimeout;

        public KOpModelTeamEffect() {
            Model = new ModelTeamEffectActionInfo();
            SetEditorInfo(Model);
            mTimeout = new System.Action<ITimerContext>(Timeout);
        }

        //行动名创建注册
        public static void SetUp(KActionReflector R) {
            R.Regist<KOpModelTeamEffect>(E_KActionType.KOpModelTeamEffect, "区分敌我的模型效果");
        }

        protected override void OnEditorInfoChange() {
            Model = EditorInfo as ModelTeamEffectActionInfo;
        }

        protected override void Start(KBaseAction prevNode) {
            base.Start(prevNode);
            mTimeoutInfo = SetTimeout(mTimeout, Model.Time);
            // The stack index is kept so Reset can pop this exact entry rather than whatever is on
            // top.
            mMaterialIndex = SkillInfo.CasterEntity.KDisplay.ChangeMaterialWithStack(5);
        }

        protected override void OnBeforeReset() {
            RemoveTimeout(mTimeoutInfo);
        }

        protected override void Reset() {
            base.Reset();
            SkillInfo.CasterEntity.KDisplay.ResetMaterial(mMaterialIndex);
            mTimeoutInfo = -1;
            mIsOver = false;
        }

        protected override KActionResult UpdateSelf() {
            if (mIsOver) {
                return KActionResult.FINISHED;
            } else {
                return KActionResult.CONTINUE;
            }
        }

        private void Timeout(ITimerContext ti) {
            mIsOver = true;
            mTimeoutInfo = -1;
        }
    }
}
