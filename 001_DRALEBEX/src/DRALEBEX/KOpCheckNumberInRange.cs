
/*
 * Instant check that an integer read from the parent lies in the inclusive range MinValue to
 * MaxValue. It runs only for targets of one of the four bullet entity types. For any other type,
 * for a null or unset target, or for an empty TargetValue, Start fires no event at all. The
 * resolved target is passed on as parameter 1 in every case.
 */
namespace DRALEBEX
{/// <summary>
 /// 检测数值在范围内
 /// </summary>
    public class KOpCheckNumberInRange : KInstantAction
    {
        public CheckNumberInRangeActionInfo Model;

        private KernalEntity mDescTarget = null;

        public KOpCheckNumberInRange()
        {
            Model = new CheckNumberInRangeActionInfo();
            this.SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<DRALEBEX.KOpCheckNumberInRange>(EActionType.KOpCheckNumberInRange, "OpCalculateInclination原子");
        }

        protected override void OnEditorInfoChange()
        {
            this.Model = this.EditorInfo as CheckNumberInRangeActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            bool needCheck = false;
            //解析实体
            if (StringExt.Filled(Model.DescTarget))
            {
                this.SetParamValue(parent, Model.DescTarget, out this.mDescTarget);
                //临时实体只做了普通子弹的效果
                if (this.mDescTarget != null)
                {
                    // Only bullet, parabolic, simple bullet and act bullet entities turn the check
                    // on; any other type leaves needCheck false.
                    switch (this.mDescTarget.EntityType)
                    {
                        case (int)EEntityType.BULLET:
                        case (int)EEntityType.PARABOLIC:
                        case (int)EEntityType.SIMPLE_BULLET:
                        case (int)EEntityType.ACT_BULLET: needCheck = true; break;
                    }
                }
            }
            if (needCheck && StringExt.Filled(this.Model.TargetValue))
            {
                int target = 0;
                SetParamValue_Int(parent, this.Model.TargetValue, out target);
                // Both ends are inclusive. With Min 2 and Max 5, values 2 through 5 succeed and 1
                // or 6 fail.
                if (target >= Model.MinValue && target <= Model.MaxValue)
                {
                    EventTiming((int)E_ActionStatus.EXECUTE_SUCCESS, null);
                }
                else
                {
                    EventTiming((int)E_ActionStatus.EXECUTE_FAILL, null);
                }
            }
        }
        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam paramRet = new CommonActionParam();
            switch (id)
            {
                case 1: paramRet.O = this.mDescTarget; break;
            }
            return paramRet;
        }
    }
}
