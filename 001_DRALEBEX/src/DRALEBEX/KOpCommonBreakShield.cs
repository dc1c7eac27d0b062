// ======================================================================
//   [公共技能原子] 破盾原子
// ======================================================================
//   * 父类:     KOp
//          - 自定义: 
// ---------------------------------------------------------
//
// 输入参数:
//  - 破盾对象
//  - 护盾最大值
//
// 创建时间: 2017/7/26
// ---------------------------------------------------------
namespace DRALEBEX
{
    /// <summary>
    /// Instantly sets the current HP of a resolved target to zero and fires event 1 when that HP is
    /// below the configured BreakMax; otherwise it does nothing. No parameters are exposed to later
    /// actions.
    /// </summary>
    public class KOpCommonBreakShield : KInstantAction
    {
        public CommonBreakShieldInfo Model;

        KernalEntity targetInfo;

        public KOpCommonBreakShield()
        {
            Model = new CommonBreakShieldInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCommonBreakShield>(E_KActionType.KOpCommonBreakShield, "通用破盾原子");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as CommonBreakShieldInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            this.SetParamValue(parent, Model.BreakTarget, out targetInfo);

            KernalEntity target = targetInfo;

            // The comparison is strict: with BreakMax 100, HP 99 is broken but HP 100 is kept.
            if(target.Model.HP.Current < Model.BreakMax)
            {
                target.Model.HP.SetCurrent(LFixed.zero);
                EventTiming(1);
            }
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            // Every id yields an empty param.
            return new CommonActionParam();
        }
    }
}
