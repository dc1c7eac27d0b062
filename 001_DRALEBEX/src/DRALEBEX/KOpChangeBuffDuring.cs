/*
 * Adjusts the timing of one buff on an entity at start, then finishes on its first update. The
 * entity comes from the parent's TargetEntity param or else is the caster, and the buff is found
 * by BuffId. If the buff exists, these steps run in a fixed order: set the duration from the
 * parent value, add AddValue to the duration, add AddElapsedValue to the elapsed time, then
 * optionally zero the elapsed time.
 */
using UnityEngine;


namespace DRALEBEX
{
    public class KOpChangeBuffDuring : KBaseAction
    {
        public ChangeBuffDuringInfo Model;

        private KOpBuff mTempBuff;

        public KOpChangeBuffDuring()
        {
            Model = new ChangeBuffDuringInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpChangeBuffDuring>(E_KActionType.KOpChangeBuffDuring, "改变buff的持续时间");
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            KernalEntity target = null;

            if (Model.TargetEntity.Filled())
            {
                SetParamValue<KernalEntity>(parent, Model.TargetEntity,out target);				
            }
            else
            {
                target = SkillInfo.Entity;
            }

            if (target != null)
            {
                // If no buff matches, mTempBuff stays null and every step below is skipped.
                mTempBuff = target.Model.AllBuffs.GetBuff(Model.BuffId);
            }


            if (mTempBuff != null)
            {
                if (Model.ParentValue.Filled())
                {
                    LFixed value = LFixed.zero;
                    SetParamValue_Fixed(parent, Model.ParentValue, out value);
                    // Setting from the parent comes first, so AddValue below adds to this new
                    // duration rather than the old one.
                    mTempBuff.SetBuffDuring(value);
                }


                //增加持续时间
                if (Model.AddValue != LFixed.zero)
                {
                    // Example: a duration of 5 with AddValue -2 gives 3; negative values shorten
                    // the buff, and nothing here clamps the result.
                    LFixed newResetDuring = mTempBuff.mBuffDuring + Model.AddValue;
                    mTempBuff.SetBuffDuring(newResetDuring);
                }

                //增加经历时间
                if (Model.AddElapsedValue != LFixed.zero)
                {
                    LFixed newResetElapsed = mTempBuff.mElapsedTime + Model.AddElapsedValue;
                    // Elapsed time is floored at zero: elapsed 1 with AddElapsedValue -3 gives 0,
                    // not -2.
                    if (newResetElapsed < LFixed.zero)
                    {
                        newResetElapsed = LFixed.zero;
                    }
                    mTempBuff.mElapsedTime = newResetElapsed;
                }


                //强制所有层数经历时间设置为0
                if (Model.ForceResetElapsedTime)
                {
                    // Runs last, so it overrides any elapsed change made just above.
                    mTempBuff.mElapsedTime = LFixed.zero;
                }
            }
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            return new CommonActionParam();
        }


        protected override void Reset()
        {
            base.Reset();
            mTempBuff = null;
        }

        protected override KActionResult UpdateSelf()
        {
            // All the work is done in Start; the action ends on its first update.
            return KActionResult.FINISHED;
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as ChangeBuffDuringInfo;
        }
    }
}
