
/*
 * Instant action that reads the skill's charge progress and clamps it to 0..1. CalculateType 1
 * tests whether the progress lies in the inclusive range MinValue to MaxValue and reports success
 * or failure. Type 2 maps the progress linearly onto that range, stores the result and fires the
 * in-progress status. Any other type fires nothing.
 */
namespace DRALEBEX
{
    //判断蓄力进度
    public class KOpCheckStorage : KInstantAction
    {
        public CheckStorageInfo Model;
        private LFixed mResult;
        public KOpCheckStorage()
        {
            Model = new CheckStorageInfo();
            this.SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<DRALEBEX.KOpCheckStorage>(EActionType.KOpCheckStorage, "判断蓄力进度");
        }

        protected override void OnEditorInfoChange()
        {
            this.Model = this.EditorInfo as CheckStorageInfo;
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam paramRet = new CommonActionParam();
            if(id == 1)
            {
                paramRet = mResult.round;
            }
            return paramRet;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            LFixed val = SkillInfo.StoragePercent;
            //保证蓄力比例值的合法性
            val = MathX.Clamp(val, LFixed.zero, LFixed.one);
            // Both types compare against the clamped value, so progress above 1 acts as 1.
            if (Model.CalculateType == 1)
            {
                //判断
                if (val >= Model.MinValue && val <= Model.MaxValue)
                {
                    EventTiming((int)E_ActionStatus.EXECUTE_SUCCESS);
                }
                else
                {
                    EventTiming((int)E_ActionStatus.EXECUTE_FAILL);
                }
            }
            else if(Model.CalculateType == 2)
            {
                // Example: Min 10, Max 50 and progress 0.25 give 20. The value is read back
                // rounded as parameter 1.
                mResult = MathX.Lerp(Model.MinValue, Model.MaxValue, val);
                EventTiming((int)E_ActionStatus.EXECUTE_ING);
            }
        }
    }
}
