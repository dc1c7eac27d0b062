/*
 * Temporarily swaps and tints the material of a target's display, then undoes the change when the
 * action resets. Start uses the configured target parameter, or the caster when none is given. It
 * either pushes a stacked material and keeps its index, or changes the material directly,
 * depending on ResetDontChangeMaterial. UpdateSelf adds fixed frame time and finishes once the
 * configured time is reached, or earlier after a matching STOP_ACTION_NODE message. OnBeforeReset
 * undoes the material and Reset stops listening for that message.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX {
    public class KOpModelEffect : KBaseAction {
        public ModelEffectActionInfo Model;
        private int mMaterialIndex;
        private LFixed sumTime;
        private bool mTriggerStopped = false;
        private KernalEntity mTarget;
        //Model初始化
        public KOpModelEffect() {
            Model = new ModelEffectActionInfo();
            SetEditorInfo(Model);
        }

        //行动名创建注册
        public static void SetUp(KActionReflector R) {
            R.Regist<KOpModelEffect>(E_KActionType.KOpModelEffect, "模型效果阶段");
        }

        protected override void OnEditorInfoChange() {
            Model = EditorInfo as ModelEffectActionInfo;
        }

        //初始化
        protected override void Start(KBaseAction prevNode) {
            base.Start(prevNode);
            sumTime = LFixed.zero;
            if (StringExt.Filled(Model.Target)) {
                this.SetParamValue(prevNode, Model.Target, out mTarget);
            } else {
                mTarget = SkillInfo.CasterEntity;
            }
            if (mTarget != null) {
                if (!Model.ResetDontChangeMaterial) {
                    // The returned stack index is kept so OnBeforeReset can pop exactly this entry
                    // with ResetMaterial.
                    mMaterialIndex = mTarget.KDisplay.ChangeMaterialWithStack(Model.MatIndex);
                    mTarget.KDisplay.SetMatColor(Model.color);
                } else {
                    // This branch keeps no index. The material stays after reset, except on a dead
                    // target, where OnBeforeReset sets material 0.
                    mTarget.KDisplay.ChangeMaterial(Model.MatIndex);
                    mTarget.KDisplay.SetMatColor(Model.color);
                }
            }
            if (Model.TriggerStop) {
                // The registration is paired with the Remove call in Reset.
                SkillInfo.Entity.KNotifier.Regist("STOP_ACTION_NODE", this);
            }
        }

        public override void OnMessage(ref EventArgumentsF e) {
            int actionID = (int)(e.param as IntValue);
            // An action id of 0 stops every listening node; any other id stops only the node whose
            // ActionID matches.
            if (actionID == 0 || Model.ActionID == actionID) {
                mTriggerStopped = true;
            }
        }

        //重置
        protected override void Reset() {
            mTriggerStopped = false;
            // Remove runs whether or not TriggerStop registered this node.
            SkillInfo.Entity.KNotifier.Remove("STOP_ACTION_NODE", this);
            base.Reset();
            mTarget = null;
        }

        protected override void OnBeforeReset() {
            EventTiming((int)EventWhen.BEFORE_RESET);
            if (mTarget != null) {
                if (!Model.ResetDontChangeMaterial) {
                    mTarget.KDisplay.ResetMaterial(mMaterialIndex);
                } else if (mTarget.Model.ResurgenceInfo != null && mTarget.Model.ResurgenceInfo.IsDead) {
                    mTarget.KDisplay.ChangeMaterial(0);
                }
            }
        }

        //行动执行
        protected override KActionResult UpdateSelf() {
            if (mTriggerStopped) return KActionResult.FINISHED;
            sumTime += GameConfig.FTime;
            // For example, with a time of 1.0 and a frame time of 0.1, the node finishes on about
            // the tenth update.
            if (sumTime >= Fix.ToFix(Model.time)) {
                return KActionResult.FINISHED;
            } else {
                return KActionResult.CONTINUE;
            }
        }
    }
}
