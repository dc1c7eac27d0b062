/*
 * Computes a damage value when the node starts. It reads a target entity, an input value and an
 * extra offset from parent parameters, then looks up the buff row for Model.BuffId. It parses that
 * row's comma-separated buff_param into fixed-point coefficients and runs one of four formulas
 * chosen by FormulaType. The result is offset, rounded and optionally adjusted by the buff's
 * instant value, and then PHASE_START fires. GetInstantActionParam hands out the target, the
 * integer result or the fixed-point result by phase id.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace DRALEBEX
{
    public class KOpCommonCaluculateHit : KInstantAction
    {
        /// <summary>
        /// 通用原子：动态计算伤害
        /// </summary>
        public CommonCaluculateHitActionInfo Model = null;
        private KernalEntity TargetInfo = null;
        /// <summary>
        /// Integer input, used as the exponent by Formula_2 and Formula_4; it is set only when
        /// Model.TargetValue is filled.
        /// </summary>
        private int TargetValue = 0;
        /// <summary>
        /// Fixed-point input for Formula_1 and Formula_3, taken from TargetValue when that is
        /// filled and otherwise from LTargetVale.
        /// </summary>
        private LFixed LTargetValue = LFixed.zero;
        private int HitValue = 0;
        private LFixed LHitValue = LFixed.zero;
        private LFixed ExtValue = LFixed.zero;
        public KOpCommonCaluculateHit()
        {
            Model = new CommonCaluculateHitActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCommonCaluculateHit>(E_KActionType.KOpCommonCalculateHit, "动态计算伤害");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as CommonCaluculateHitActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            if (Model.DescTarget.Filled())
            {
                SetParamValue(parent, Model.DescTarget, out TargetInfo);
            }
            if (Model.TargetValue.Filled())
            {
                // When both inputs are filled the integer one is used, and LTargetVale is only a
                // fallback.
                SetParamValue_Int(parent, Model.TargetValue, out TargetValue);
                LTargetValue = Fix.ToFix(TargetValue);
            }
            else if (Model.LTargetVale.Filled())
            {
                SetParamValue_Fixed(parent, Model.LTargetVale, out LTargetValue);
            }
            if (Model.ExtValue.Filled())
            {
                SetParamValue_Fixed(parent, Model.ExtValue, out ExtValue);
            }

            CalculateHitValue();
            EventTiming((int)CaluPhase.PHASE_START);
        }

        /// <summary>
        /// Linear formula a*x + b with a = values[0] and b = values[1]; fewer than two coefficients
        /// gives zero. Example: "2,5" with x = 3 gives 11.
        /// </summary>
        private LFixed Formula_1(LFixed x, List<LFixed> values)
        {
            if (values.Count < 2)
            {
                return LFixed.zero;
            }

            return values[0] * x + values[1];
        }

        /// <summary>
        /// Returns values[1] * values[0]^x by repeated multiplication, and an x of zero or less
        /// returns values[1] unchanged. Example: "1.5,10" with x = 2 gives 22.5.
        /// </summary>
        private LFixed Formula_2(int x, List<LFixed> values)
        {
            if (values.Count < 2)
            {
                return LFixed.zero;
            }

            LFixed value_1 = values[0];
            LFixed ret = values[1];

            while (x-- > 0)
            {
                ret *= value_1;
            }
            return ret;
        }

        /// <summary>
        /// Maps x from the range values[0]..values[1] onto values[2]..values[3], clamping the step
        /// so the result stays between the two outputs; it needs four coefficients. Example:
        /// "0,10,100,200" with x = 5 gives 150, and x = 20 clamps to 200.
        /// </summary>
        private LFixed Formula_3(LFixed x, List<LFixed> values)
        {
            if (values.Count < 4)
            {
                return LFixed.zero;
            }

            LFixed deltaPure = values[1] - values[0];
            LFixed lerpStep = LFixed.zero;
            // An input range with no width leaves the step at zero, so the result is values[2] and
            // no division by zero occurs.
            if (MathX.Abs(deltaPure) > LFixed.kEpsilon)
            {
                lerpStep = (x - values[0]) / (deltaPure);
                lerpStep = MathX.Clamp(lerpStep, LFixed.zero, LFixed.one);
            }
            return MathX.Lerp(values[2], values[3], lerpStep);
        }

        /// <summary>
        /// Percentage growth: 100 * values[1] * values[0]^x - 100. Example: "1.1,1" with x = 2
        /// gives 100 * 1.21 - 100 = 21, and an x of zero or less gives 100 * values[1] - 100.
        /// </summary>
        private LFixed Formula_4(int x, List<LFixed> values)
        {
            if (values.Count < 2)
            {
                return LFixed.zero;
            }

            LFixed value_1 = values[0];
            LFixed ret = values[1] * LFixed._100;

            while (x-- > 0)
            {
                ret *= value_1;
            }

            ret -= LFixed._100;

            return ret;
        }

        private void CalculateHitValue()
        {
            TBL.X_Buff.Data.Values values = null;
            // If no buff row exists, LHitValue and HitValue keep their current values, which are
            // zero after Reset.
            TBL.X_Buff.Data.map.TryGetValue(Model.BuffId, out values);
            if(values != null)
            {
                if(values.buff_param.Filled2())
                {
                    string valueText = values.buff_param;
                    if (valueText.Filled2())
                    {
                        KStringSplitManager splitMgr = KernalCache.Instance.SplitManager;
                        List<LFixed> valueList = splitMgr.GetListLFixed(valueText, ',');
                        // Formula_2 and Formula_4 take the integer input, and the other two take
                        // the fixed-point input.
                        if (Model.FormulaType == (int)CalType._1)
                        {
                            LHitValue = this.Formula_1(LTargetValue, valueList);
                        }
                        else if (Model.FormulaType == (int)CalType._2)
                        {
                            LHitValue = this.Formula_2(TargetValue, valueList);
                        }
                        else if (Model.FormulaType == (int)CalType._3)
                        {
                            LHitValue = this.Formula_3(LTargetValue, valueList);
                        }
                        else if (Model.FormulaType == (int)CalType._4)
                        {
                            LHitValue = this.Formula_4(TargetValue, valueList);
                        }
                        else if(valueList.Count == 4)
                        {
                            //默认走Formula_3
                            LHitValue = this.Formula_3(LTargetValue, valueList);
                        }
                        else
                        {
                            LHitValue = this.Formula_1(LTargetValue, valueList);
                        }
                    }
                    else
                    {
                        LHitValue = LFixed.zero;
                    }



                    // ExtValue is added before rounding, so 12.3 plus an offset of 0.4 is rounded
                    // from 12.7.
                    LHitValue += ExtValue;
                    HitValue = LHitValue.round;
                    // The instant value the helper computes for this buff on the caster is added,
                    // and the table's own instant_value is subtracted, so only their difference
                    // changes the result. LHitValue is then rebuilt from the integer so that both
                    // outputs agree.
                    if (Model.UseAddValue)
                    {
                        HitValue += BuffInstantValueHelper.GetBuffTableInstantValue(Model.BuffId, SkillInfo.Entity, null, null);
                        HitValue -= values.instant_value;
                        LHitValue = Fix.ToFix(HitValue);
                    }

                }
            }
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam ret = new CommonActionParam();
            // PHASE_START exposes the target entity, PHASE_FINISH the rounded integer and
            // PHASE_FINISH_LFIXED the fixed-point value; any other id gets an empty parameter.
            switch(id)
            {
                case (int)CaluPhase.PHASE_START:
                    {
                        ret.O = TargetInfo;
                        break;
                    }
                case (int)CaluPhase.PHASE_FINISH:
                    {
                        ret = HitValue;
                        break;
                    }
                case (int)CaluPhase.PHASE_FINISH_LFIXED:
                    {
                        ret = LHitValue;
                        break;
                    }
            }
            return ret;
        }

        protected override void Reset()
        {
            // The next run starts with no target, no offset and zero results.
            base.Reset();
            TargetInfo = null;
            HitValue = 0;
            ExtValue = LFixed.zero;
            LHitValue = LFixed.zero;
        }
    }
}
