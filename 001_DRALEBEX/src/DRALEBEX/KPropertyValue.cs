/*
 * Combines a base value with four modifier channels into a cached Result. A is added before
 * percentages, B is a percent bonus, D is a percentage multiplier that rests at 100, and C is
 * added last. Every mutator marks the value dirty, and Result recomputes only then. Instances are
 * meant to come from Get and go back through Release, which use the pool in KernalCache when one
 * exists.
 */
namespace DRALEBEX
{
    public class KPropertyValue
    {
        public const int ADDITIVE_VALUE_TYPE_A = 1;
        public const int ADDITIVE_VALUE_TYPE_B = 2;
        public const int ADDITIVE_VALUE_TYPE_C = 3;
        public const int ADDITIVE_VALUE_TYPE_D = 4;

        #region 构造

        public KPropertyValue()
        {
            ResetValue();
        }

        #endregion

        #region 成员变量

        /// <summary>
        /// 基础值
        /// </summary>
        private LFixed mBaseValue;
        private LFixed mAValue;
        private LFixed mBValue;
        private LFixed mCValue;
        private LFixed mDValue;

        private LFixed mResult;
        /// <summary>
        /// Set by every mutator and cleared by Result after recomputing, so repeated reads reuse
        /// mResult.
        /// </summary>
        private bool mDirty;

        #endregion

        #region 成员属性

        public LFixed BaseValue { get { return mBaseValue; } }
        public LFixed AValue { get { return mAValue; } }
        public LFixed BValue { get { return mBValue; } }
        public LFixed CValue { get { return mCValue; } }
        public LFixed DValue { get { return mDValue; } }

        /// <summary>
        /// Worked example: base 100, A 20, B 50, D 120, C 5 gives 100+20=120, then
        /// 120+120*50/100=180, then 180*120/100=216, then 216+5=221.
        /// </summary>
        public LFixed Result
        {
            get
            {
                if (mDirty)
                {
                    mDirty = false;
                    mResult = mBaseValue;

                    if (mAValue != 0)
                    {
                        mResult += mAValue;
                    }

                    // B is skipped when the base is zero, even if A is not: base 0, A 20, B 50
                    // gives 20, not 30. When it applies, B scales the running result, which
                    // already includes A.
                    if (mBaseValue != 0)
                    {
                        mResult += (mResult * mBValue / LFixed._100);
                    }

                    // Compares the raw fixed-point values and skips the multiply when D is exactly
                    // 100, the neutral factor.
                    if (mDValue.L != LFixed._100.L)
                    {
                        mResult = mResult * mDValue / LFixed._100;
                    }

                    if (mCValue != 0)
                    {
                        mResult += mCValue;
                    }
                }
                return mResult;
            }
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// D returns to 100, and dirty is cleared with Result at zero, which is what zero base and
        /// neutral modifiers would compute anyway.
        /// </summary>
        public void ResetValue()
        {
            mBaseValue = LFixed.zero;
            mAValue = LFixed.zero;
            mBValue = LFixed.zero;
            mCValue = LFixed.zero;
            mDValue = LFixed._100;

            mResult = LFixed.zero;
            mDirty = false;
        }

        public void SetNegative()
        {
            this.mAValue = -this.mAValue;
            this.mBValue = -this.mBValue;
            this.mCValue = -this.mCValue;
            // A, B and C flip sign while D is mirrored around 100: 120 becomes 80 and 100 stays
            // 100.
            this.mDValue = 200 - this.mDValue;
            this.mDirty = true;
        }

        /// <summary>
        /// 设置基础值
        /// </summary>
        /// <param name="baseValue">needs lfixed</param>
        public void SetBaseValue(LFixed baseValue)
        {
            mBaseValue = baseValue;
            // The base is set and the value is marked dirty, so the next read recomputes with this
            // base and all modifiers.
            mDirty = true;
        }

        /// <summary>
        /// The int overload converts through Fix.ToFix; an unknown valueType still marks dirty but
        /// changes nothing.
        /// </summary>
        public void AddAdditiveValue(int value, int valueType)
        {
            mDirty = true;
            switch (valueType)
            {
                case (ADDITIVE_VALUE_TYPE_A):
                    mAValue = mAValue + Fix.ToFix(value);
                    break;
                case (ADDITIVE_VALUE_TYPE_B):
                    mBValue = mBValue + Fix.ToFix(value);
                    break;
                case (ADDITIVE_VALUE_TYPE_C):
                    mCValue = mCValue + Fix.ToFix(value);
                    break;
                case (ADDITIVE_VALUE_TYPE_D):
                    // D compounds: from 100, adding 20 gives 120, and adding 20 again gives 144,
                    // not 140.
                    mDValue = mDValue + (mDValue * Fix.ToFix(value) / LFixed._100);
                    break;
                default:
                    break;
            }
        }
        public void AddAdditiveValue(LFixed value, int valueType)
        {
            mDirty = true;
            switch (valueType)
            {
                case (ADDITIVE_VALUE_TYPE_A):
                    mAValue = mAValue + value;
                    break;
                case (ADDITIVE_VALUE_TYPE_B):
                    mBValue = mBValue + value;
                    break;
                case (ADDITIVE_VALUE_TYPE_C):
                    mCValue = mCValue + value;
                    break;
                case (ADDITIVE_VALUE_TYPE_D):
                    mDValue = mDValue + (mDValue * value / LFixed._100);
                    break;
                default:
                    break;
            }
        }

        public void MinusAdditiveValue(int value, int valueType)
        {
            mDirty = true;
            switch (valueType)
            {
                case (ADDITIVE_VALUE_TYPE_A):
                    mAValue = mAValue - Fix.ToFix(value);
                    break;
                case (ADDITIVE_VALUE_TYPE_B):
                    mBValue = mBValue - Fix.ToFix(value);
                    break;
                case (ADDITIVE_VALUE_TYPE_C):
                    mCValue = mCValue - Fix.ToFix(value);
                    break;
                case (ADDITIVE_VALUE_TYPE_D):
                    // Subtracting shrinks D by a percent of its current value, so removing 20 from
                    // 120 gives 96, not 100.
                    mDValue = mDValue - (mDValue * Fix.ToFix(value) / LFixed._100);
                    break;
                default:
                    break;
            }
        }
        public void MinusAdditiveValue(LFixed value, int valueType)
        {
            mDirty = true;
            switch (valueType)
            {
                case (ADDITIVE_VALUE_TYPE_A):
                    mAValue = mAValue - value;
                    break;
                case (ADDITIVE_VALUE_TYPE_B):
                    mBValue = mBValue - value;
                    break;
                case (ADDITIVE_VALUE_TYPE_C):
                    mCValue = mCValue - value;
                    break;
                case (ADDITIVE_VALUE_TYPE_D):
                    mDValue = mDValue - (mDValue * value / LFixed._100);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The base stays as it is and the target's base is ignored; the target's A, B and C are
        /// summed in and the D factors multiply, so 120 and 110 give 132.
        /// </summary>
        public void CombinePropertyValue(KPropertyValue targetValue)
        {
            mDirty = true;

            mAValue = mAValue + targetValue.AValue;
            mBValue = mBValue + targetValue.BValue;
            mCValue = mCValue + targetValue.CValue;
            mDValue = mDValue * targetValue.DValue / LFixed._100;
        }


        #endregion

        #region 静态方法

        public static KPropertyValue Get()
        {
            KernalCache kc = KernalCache.Instance;
            if (kc != null)
            {
                // Falls back to a new instance when no cache exists.
                return kc.PoolManager.PropertyValue_Pool.Get();
            }
            return new KPropertyValue();
        }

        /// <summary>
        /// Resets before pooling and nulls the caller's reference through ref so it is not used
        /// after return; with no cache the instance is simply dropped.
        /// </summary>
        public static void Release(ref KPropertyValue property)
        {
            if (property != null)
            {
                property.ResetValue();

                KernalCache kc = KernalCache.Instance;
                if (kc != null)
                {
                    kc.PoolManager.PropertyValue_Pool.Put(property);
                }

                property = null;
            }
        }

        #endregion
    }
}
