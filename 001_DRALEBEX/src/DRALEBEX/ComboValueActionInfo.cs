/*
 * Configures a counter-based value: countType selects where the count comes from, and BaseValue,
 * DeltaValue and LimitValue are, by their labels, the value at zero combo, the change per combo
 * step and a limit. SaveCombo marks whether the combo value is changed. The opportunityExplain
 * table lists three triggers, two parameter ids that carry the computed value as int and as
 * LFixed, and the counter types 1 to 5 and 101.
 */
namespace DRALEBEX
{
    using UnityEngine;
    [System.Serializable]
    public class ComboValueActionInfo : EditorInfoNew 
    {
        public ComboValueActionInfo ()
        {
            mId = 1047;
            BaseValue = 0;
            DeltaValue = 0;
            // LimitValue starts at 100 and countType at 1, which is the Combo counter type in the
            // table below; BaseValue and DeltaValue start at zero.
            LimitValue = 100;
            countType = 1;
            SaveCombo = false;
        }
        [ActionAttribute("计数器类型", "coder", "countType", E_EditType.INPUT)]
        public int countType { get; set; }
        [ActionAttribute("从父节点获取的值", "coder", "ParentValue", E_EditType.INPUT)]
        public string ParentValue { get; set; }
        [ActionAttribute("缓存目标(descInfo)", "coder", "TargetEntity", E_EditType.INPUT)]
        public string TargetEntity { get; set; }
        [ActionAttribute("combo为0时的初始值", "coder", "BaseValue", E_EditType.INPUT)]
        public int BaseValue { get; set; }
        [ActionAttribute("combo增加1时的变化值", "coder", "DeltaValue", E_EditType.INPUT)]
        public int DeltaValue { get; set; }
        [ActionAttribute("极限值", "coder", "LimitValue", E_EditType.INPUT)]
        public int LimitValue { get; set; }
        [ActionAttribute("是否修改combo值", "coder", "SaveCombo", E_EditType.INPUT)]
        public bool SaveCombo { get; set; }
        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]{"时机id:",
                                                 "   id = 1 : 值计算结束时",
                                                 "   id = 2 : 值计算结束，并且combo大于0时",
                                                 "   id = 3 : Type为3并且勾选SaveCombo时，Combo达到BaseValue（说人话：计数器）",
                                                 string.Empty,
                                                 "参数id:",
                                                 "   id = 1 : 当前计算值 int",
                                                 "   id = 2 : 当前计算值 LFixed",
                                                 string.Empty,
                                                 "计数器类型:",
                                                 "   id = 1 : Combo",
                                                 "   id = 2 : 找到entity数量",
                                                 "   id = 3 : Combo++",
                                                 "   id = 4 : ClearFireCount",
                                                 "   id = 5 : 从父原子获取参数",
                                                 "   id = 101 : 从父原子获取参数 LFixed",
                                                 string.Empty,
                                             };
                return explain;
             }	 
        }
    }
}
