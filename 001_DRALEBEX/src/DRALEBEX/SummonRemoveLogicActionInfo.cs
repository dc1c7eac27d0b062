/*
 * Holds the settings for a step with ID 1029 that removes a summon. Removal can come from a
 * countdown, the summon's death, going over a count limit, the owner's death, or the step ending.
 * Its public constants name the four trigger ids and two parameter ids listed in
 * opportunityExplain.
 */
using System;

namespace DRALEBEX
{
    [Serializable]
    public class SummonRemoveLogicActionInfo : EditorInfoNew
    {
        [ActionAttribute("Get(DescInfo)创建的召唤物", "coder", "ParamSummonDesc", DRALEBEX.E_EditType.INPUT)]
        public string ParamSummonDesc { get; set; }

        /// <summary>
        /// This is a countdown in seconds, and it defaults to 10.
        /// </summary>
        [ActionAttribute("倒计时时间,单位秒", "designer", "During", DRALEBEX.E_EditType.INPUT)]
        public LFixed During { get; set; }

        /// <summary>
        /// This is text for a duration passed down from a parent step, set beside the fixed During
        /// value. It starts empty.
        /// </summary>
        [ActionAttribute("父原子传递的倒计时时间", "designer", "ParentDuring", DRALEBEX.E_EditType.INPUT)]
        public string ParentDuring {  get; set; }

        [ActionAttribute("主身死亡是否移除", "coder", "IsRemoveOnMaster", DRALEBEX.E_EditType.INPUT)]
        public bool IsRemoveOnMaster { get; set; }

        [ActionAttribute("原子结束是否移除召唤物", "coder", "IsRemoveByReset", DRALEBEX.E_EditType.INPUT)]
        public bool IsRemoveByReset { get; set; }

        /// <summary>
        /// Trigger ids 1 and 2 cover timeout and the combined death-or-limit case. Trigger 3 fires
        /// on any removal, and trigger 4 fires only on death, so a single death can match more than
        /// one id.
        /// </summary>
        public const int T_Timeout = 1;
        public const int T_DeadAndLimitRemove = 2;

        //无论死亡或者时间到，数量超出上限等情况移除召唤物即处理
        public const int T_Remove = 3;

        //召唤物死亡时候
        public const int T_Dead = 4;

        /// <summary>
        /// The summon is handed out as a DescInfo under id 1, and its position as a Vec3 under id
        /// 2.
        /// </summary>
        public const int ID_SummonDesc = 1;

        public const int ID_SummonPos = 2;

        /// <summary>
        /// Both removal flags start false, so by default the summon is not removed when its owner
        /// dies or when the step ends.
        /// </summary>
        public SummonRemoveLogicActionInfo()
        {
            mId = 1029;
            ParamSummonDesc = string.Empty;
            During = Fix.ToFix(10);
            IsRemoveOnMaster = false;
            IsRemoveByReset = false;
            ParentDuring = string.Empty;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] s = new string[]{
                "时机:",
                "   1:T_Timeout倒计时结束以后的调用",
                "   2:T_Dead召唤物死亡和数量超出上限移除的时候",
                "   3:无论死亡或者时间到，数量超出上限等情况移除召唤物即处理",
                "   4:召唤物死亡时候",
                "可获取的参数:",
                "   1:ID_SummonDesc(DescInfo)",
                "   2:ID_SummonPos(Vec3)",
                };
                return s;
            }
        }
    }
}
