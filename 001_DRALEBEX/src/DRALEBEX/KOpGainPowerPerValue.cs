/*
 * Adds an integer parameter to the skill's TempValue accumulator and turns each full
 * Model.TempValue step into one point of the power named by PowerID. It fires event 1 once if any
 * point was gained. Nothing accumulates while the power is already at its maximum, and reaching
 * the maximum clears the leftover.
 */
namespace DRALEBEX
{
    public class KOpGainPowerPerValue : KInstantAction
    {
        public GainPowerPerValueInfo Model;

        public KOpGainPowerPerValue()
        {
            Model = new GainPowerPerValueInfo();
            SetEditorInfo(Model);
        }

        static public void SetUp(KActionReflector R)
        {
            R.Regist<KOpGainPowerPerValue>(E_KActionType.KOpGainPowerPerValue, "获得标记");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as GainPowerPerValueInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            var mPowerInfo = SkillInfo.mParent.GetPowerInfo(Model.PowerID);
            // Full power returns before the parameter is added, so nothing builds up while full.
            if (mPowerInfo.Current == mPowerInfo.Max)
                return;

            int mParent = 0;
            SetParamValue_Int(parent, Model.ParentParam, out mParent);

            SkillInfo.TempValue += mParent;

            // A step of zero or less skips conversion, because the loop below could then never
            // finish. The value only accumulates in that case.
            if (Model.TempValue > 0)
            {
                var mJustChanged = false;

                // The test is inclusive, so an exact multiple converts fully. With
                // a step of 10 and an accumulator of 25, two points are gained and 5 remains.
                while(SkillInfo.TempValue >= Model.TempValue)
                {
                    SkillInfo.TempValue -= Model.TempValue;
                    mPowerInfo.AddCurrent(LFixed.one);
                    mJustChanged = true;
                }

                if(mJustChanged)
                    EventTiming(1);

                if(mPowerInfo.Current == mPowerInfo.Max)
                    SkillInfo.TempValue = LFixed.zero;
            }
        }

    }
}
