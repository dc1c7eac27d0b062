/*
 * Measures the angular difference between the facing angles of two entities. Start resolves both
 * entities only when both parameter names are filled. For each entity it takes the fire angle
 * while firing and the move angle otherwise, stores Tr.DeltaAngle of the two and fires event 1.
 * Children read id 1 for the angle and ids 2 and 3 for the entities.
 */
namespace DRALEBEX
{
    public class KOpCalculateInclination : KInstantAction
    {
        public CalculateInclinationActionInfo Model;
        public KOpCalculateInclination()
        {
            Model = new CalculateInclinationActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCalculateInclination>(ActionType.O_CALCULATE_INCLINATION, "OpCalculateInclination原子");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as CalculateInclinationActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            if (StringExt.Filled(Model.Desc1) && StringExt.Filled(Model.Desc2))
            {
                SetParamValue(parent, Model.Desc1, out mDesc1);
                SetParamValue(parent, Model.Desc2, out mDesc2);
                if (mDesc1 != null && mDesc2 != null)
                {
                    KAnimAngleInfo info1 = mDesc1.Model.AngleInfo;
                    KAnimAngleInfo info2 = mDesc2.Model.AngleInfo;
                    // Example: entity 1 is firing with fire angle 30 and entity 2 is not firing
                    // with move angle 90, so DeltaAngle(30, 90) is stored.
                    int angle1 = info1.Firing ? info1.FireAngle : info1.MoveAngle;
                    int angle2 = info2.Firing ? info2.FireAngle : info2.MoveAngle;
                    mResultAngle = Tr.DeltaAngle(angle1, angle2);
                    // If either entity is missing, no event fires.
                    EventTiming(1);
                }
            }
        }
        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam result;
            result = new CommonActionParam();
            switch (id)
            {
                case 1:
                    result = mResultAngle;
                    break;
                case 2:
                    result.O = mDesc1;
                    break;
                case 3:
                    result.O = mDesc2;
                    break;
            }
            return result;
        }
        private KernalEntity mDesc1;
        private KernalEntity mDesc2;
        private int mResultAngle;
        protected override void Reset()
        {
            base.Reset();
            mDesc1 = null;
            mDesc2 = null;
        }
    }
}
