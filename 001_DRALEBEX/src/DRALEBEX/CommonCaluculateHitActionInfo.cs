/*
 * Holds the editor settings of an action that calculates a hit value for a Desc target. It exposes
 * one timing, after the calculation, with the target and the result as both an int and an LFixed.
 * The help text lists four formulas, and FormulaType picks one of them by id. The int value and
 * the LFixed value come from the parent action through separate properties.
 */
namespace DRALEBEX
{
    [System.Serializable]
    public class CommonCaluculateHitActionInfo : EditorInfoNew
    {
        /// <summary>
        /// FormulaType stays 0, LTargetVale stays null and UseAddValue stays false until they are
        /// set in the editor.
        /// </summary>
        public CommonCaluculateHitActionInfo()
        {
            mId = 2012;
            DescTarget = string.Empty;
            TargetValue = string.Empty;
            ExtValue = string.Empty;
            BuffId = 0;
        }

        public override string[] opportunityExplain
        {
            get
            {
                // Worked example from the listed formulas. With id 1 and a = 2, x = 3, b = 1, y =
                // 2 * 3 + 1 = 7. With id 3 and a = 0, b = 10, x = 5, the factor is (5 - 0) / (10 -
                // 0) = 0.5, so y lies halfway between c and d.
                return new string[]
                {
                    "时机id:",
                    "   id = 1 : 计算完成后",
                    "参数id:",
                    "   id = 1 : 目标(Desc)",
                    "   id = 2 : 伤害值(int)",
                    "   id = 3 : 伤害值(LFixed)",
                    "公式:",
                    "   id = 1 : y = ax + b",
                    "   id = 2 : y = b * pow(a, x)",
                    "   id = 3 : y = lerp(c, d, (x - a) / (b - a))",
                    "   id = 4 : y = (b * pow(a, x) - 1) * 100 (针对计算valueType为4的值)",
                };
            }
        }

		/// opcode = 2012
        [ActionAttribute("目标(Desc)", "coder", "DescTarget", E_EditType.INPUT)]
        public string DescTarget { get; set; }                              //目标
        [ActionAttribute("公式", "coder", "FormulaType", E_EditType.INPUT)]
        public int FormulaType { get; set; }                                //公式类型
        [ActionAttribute("上层原子传递的动态值[int]", "coder", "TargetValue", E_EditType.INPUT)]
        public string TargetValue { get; set; }                             //在“动态伤害”中用的是int类型的
        [ActionAttribute("上层原子传递的动态值[LFixed]", "coder", "LTargetVale", E_EditType.INPUT)]
        public string LTargetVale { get; set; }                             //在“加载日光细枝”中用的是LFixed类型的
        [ActionAttribute("上层原子传递的额外值", "coder", "ExtValue", E_EditType.INPUT)]
        public string ExtValue { get; set; }                                //“加载日光细枝”里用到了
        [ActionAttribute("动态伤害的BuffID", "designer", "BuffId", E_EditType.INPUT)]
        public int BuffId { get; set; }                                     //buff的id 受buff一直改变伤害值
        [ActionAttribute("是否计算buff附加伤害", "designer", "UseAddValue", E_EditType.INPUT)]
        public bool UseAddValue{ get; set; }                                //是否计算buff附加伤害
    }
}
