/*
 * Compares two integer status values with configured values: one in the parent's shared status
 * object and one in the user status. A match on the first fires event 1 and a match on the second
 * fires event 2. It also reads a fixed-point value from the shared object for parameter id 1, then
 * fires event 3 on every run, after any matches.
 */
namespace DRALEBEX
{
    public class KOpGetStatus : KInstantAction
    {
        public GetStatusActionInfo Model;

        private LFixed FixedValue;

        public KOpGetStatus()
        {
            Model = new GetStatusActionInfo();
            SetEditorInfo(Model);
        }


        static public void SetUp(KActionReflector R)
        {
            R.Regist<KOpGetStatus>(E_KActionType.KOpGetStatus, "获取状态");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as GetStatusActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            if (Model.ParamKeyVO.Filled())
            {
                var mSharedInfo = SkillInfo.Parent.SkillStatusInfo.GetVO();

                if (mSharedInfo != null)
                {
                    // The cast yields null when the key holds a value of another type, so such a
                    // key fires nothing.
                    var mIntVal = mSharedInfo[Model.ParamKeyVO] as IntValue;
                    if(mIntVal != null)
                    {
                        if (mIntVal.value == Model.ParamValueVO)
                            EventTiming(1);
                    }
                }
            }

            if (Model.ParamKeyContext.Filled())
            {
                var mUserStatus = SkillInfo.GetUserStatus();

                if (mUserStatus != null)
                {
                    var mIntVal = mUserStatus[Model.ParamKeyContext] as IntValue;
                    if (mIntVal != null)
                    {
                        if (mIntVal.value == Model.ParamValueContext)
                            EventTiming(2);
                    }
                }
            }

            // FixedValue is only written here and is not cleared. When the key is unfilled or the
            // shared object is null, it keeps whatever an earlier run stored.
            if (Model.LFixedKeyVO.Filled())
            {
                var mSharedInfo = SkillInfo.Parent.SkillStatusInfo.GetVO();
                if (mSharedInfo != null)
                    FixedValue = mSharedInfo.GetFiexed(Model.LFixedKeyVO);
            }

            EventTiming(3);
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            var param = new CommonActionParam();

            switch (id)
            {
                // Hands out FixedValue through the param's conversion from LFixed. Other ids give
                // an empty param.
                case 1:
                    param = FixedValue;
                    break;
                default:
                    break;
            }

            return param;
        }
    }
}
