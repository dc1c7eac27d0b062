/*
 * Computes a value as a percentage of an integer read from action parameters and exposes it, with
 * a target entity, to later actions through GetParentActionParam. Start reads both inputs,
 * computes DamageValue and fires AttackEnd; UpdateSelf always returns CONTINUE.
 */
namespace DRALEBEX
{
    /**
         用&目标实体&的状态，计算后输出&参数1（旧标准）&，留给后续原子使用
         */
    public class KOpDamagePercentValue : KBaseAction
    {
        public DamagePercentValueActionInfo Model;
        /// <summary>
        /// 目标实体
        /// </summary>
        KernalEntity Target;

        int DamageValue;
        int mTargetValue; //公式需要的参数

        public KOpDamagePercentValue()
        {
            Model = new DamagePercentValueActionInfo();

            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpDamagePercentValue>(E_ActionTag.KOp_DamagePercentValue, "通过伤害计算数值");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as DamagePercentValueActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            this.SetParamValue<KernalEntity>(parent, Model.Target, out Target);

            // With TargetValue empty, mTargetValue keeps its earlier value, which Reset sets to 0.
            if (StringExt.Filled(Model.TargetValue))
            {
                SetParamValue_Int(parent, Model.TargetValue, out mTargetValue);
            }

            // Example: mTargetValue 2000 and Percent 15 give 2000 × 15 / 100 = 300; the int cast
            // drops any fraction.
            DamageValue = (int)(mTargetValue * Model.Percent / Fix.ToFix(100));

            EventTiming((int)E_EventPoint.OptEvent_AttackEnd);
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam param = new CommonActionParam();

            switch (id)
            {
                // Other IDs return an empty param.
                case (int)E_Action.DamagePercentValue_FindTarget:
                    param.O = Target;
                    break;
                case (int)E_Action.DamagePercentValue_FindDamageValue:
                    param = DamageValue;
                    break;
                default: break;
            }

            return param;
        }

        protected override void Reset()
        {
            base.Reset();
            mTargetValue = 0;
            Target = null;
        }

        protected override KActionResult UpdateSelf()
        {
            return KActionResult.CONTINUE;
        }
    }
}
