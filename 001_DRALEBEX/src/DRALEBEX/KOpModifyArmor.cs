/*
 * Changes the value of a buff on a target, adding the buff first if the target lacks it. Start
 * resolves the target and a base amount. It then either adds the base capped at ArmorMax,
 * subtracts BuffValue floored at zero, or sets the value to the base outright, and raises
 * AFTER_SETBUFF. UpdateSelf finishes on the first update and raises BUFF_FINISH when the value is
 * at or below zero, unless Start already did. Child actions can read the target and its position
 * through GetParentActionParam.
 */
using System;
using UnityEngine;

namespace DRALEBEX {
    // 改变buff值
    public class KOpModifyArmor : KBaseAction {
        public ModifyArmorActionInfo Model;
        private KernalEntity targetInfo;
        private KOpBuff mTempBuff;
        private int amoreBaseValue = 0;
        private bool finishRaised = false;

        public KOpModifyArmor() {
            Model = new ModifyArmorActionInfo();
            SetEditorInfo(Model);
        }

        // 行动名创建注册
        public static void SetUp(KActionReflector R) {
            R.Regist<KOpModifyArmor>(E_KActionType.KOpModifyArmor, "改变buff值");
        }

        protected override void Start(KBaseAction parent) {
            base.Start(parent);
            this.SetParamValue(parent, Model.BuffTarget, out targetInfo);
            // Without a resolved target, nothing is changed and UpdateSelf finishes without
            // raising BUFF_FINISH.
            if (targetInfo == null) return;
            // A filled AmoreBaseValue names a parameter to read the base from; otherwise BuffValue
            // is truncated to an int.
            if (StringExt.Filled(Model.AmoreBaseValue)) {
                SetParamValue_Int(parent, Model.AmoreBaseValue, out amoreBaseValue);
            } else {
                amoreBaseValue = (int)Model.BuffValue;
            }
            mTempBuff = targetInfo.Model.AllBuffs.GetBuff(Model.BuffId);
            if (mTempBuff == null) {
                mTempBuff = AddBuff(Model.BuffId, targetInfo, null);
            }
            // If even AddBuff gives no buff, no value is set and no event is raised.
            if (mTempBuff != null) {
                LFixed val;
                if (Model.IsAdd) {
                    // For example, a value of 30 plus a base of 50 gives 80, which is capped to an
                    // ArmorMax of 60.
                    val = mTempBuff.mBuffValue + amoreBaseValue;
                    if (val > Model.ArmorMax) {
                        val = Model.ArmorMax;
                    }
                } else if (Model.IsConsume) {
                    // Consume subtracts BuffValue, not the base. For example, 20 minus 35 gives
                    // -15, which is floored to 0, and BUFF_FINISH fires here.
                    val = mTempBuff.mBuffValue - Model.BuffValue;
                    // An exact result of 0 does not take this branch, so BUFF_FINISH is left for
                    // UpdateSelf, whose check uses <= zero.
                    if (val < LFixed.zero) {
                        val = LFixed.zero;
                        EventTiming((int)EventWhen.BUFF_FINISH);
                        finishRaised = true;
                    }
                } else {
                    val = Fix.ToFix(amoreBaseValue);
                }
                mTempBuff.SetBuffValue(val);
                EventTiming((int)EventWhen.AFTER_SETBUFF);
            }
        }

        // The ids of the values this action hands to its children (ModifyArmorActionInfo's list).
        public static class Wrap {
            public enum Enum {
                BUFF_TARGET = 1,
                POSITION = 2,
            }
        }

        /// <summary>
        /// Any id other than BUFF_TARGET or POSITION returns an empty parameter.
        /// </summary>
        public override CommonActionParam GetParentActionParam(int id) {
            CommonActionParam result = new CommonActionParam();
            switch (id) {
            case (int)Wrap.Enum.BUFF_TARGET:
                result.O = targetInfo;
                break;
            case (int)Wrap.Enum.POSITION:
                result = (CommonActionParam)targetInfo.Transform.position;
                break;
            }
            return result;
        }

        //重置
        protected override void Reset() {
            base.Reset();
            targetInfo = null;
            mTempBuff = null;
            amoreBaseValue = 0;
            // The flag is cleared so the next run can raise BUFF_FINISH again.
            finishRaised = false;
        }

        //行动执行
        protected override KActionResult UpdateSelf() {
            if (mTempBuff != null) {
                // BUFF_FINISH is not raised here again if Start already raised it.
                if (!finishRaised && mTempBuff.mBuffValue <= LFixed.zero) {
                    EventTiming((int)EventWhen.BUFF_FINISH);
                }
            }
            return KActionResult.FINISHED;
        }

        protected override void OnEditorInfoChange() {
            Model = EditorInfo as ModifyArmorActionInfo;
        }
    }
}
