/*
 * Holds the settings for a step with ID 3008 that removes a summon on a countdown. It carries the
 * summon desc, a duration, and a state selector. Public constants name the timeout and death
 * triggers and the desc and position parameters, matching opportunityExplain. Saving defers to the
 * base class.
 */
using System;

namespace DRALEBEX
{
    [Serializable]
    public class TimeoutRemoveSummonActionInfo : EditorInfoNew
    {
        [ActionAttribute("倒计时时间,单位秒", "designer", "During", DRALEBEX.E_EditType.INPUT)]
        public LFixed During { get; set; }

        [ActionAttribute("Get(DescInfo)创建的召唤物", "coder", "ParamSummonDesc", DRALEBEX.E_EditType.INPUT)]
        public string ParamSummonDesc { get; set; }
        
        /// <summary>
        /// This is a plain int with no enum, and it defaults to 0.
        /// </summary>
        [ActionAttribute("在什么状态下处理", "coder", "ActiveState", DRALEBEX.E_EditType.INPUT)]
        public int ActiveState { get; set; }

        /// <summary>
        /// T_Timeout (1) and T_Dead (2) match the two trigger lines in opportunityExplain.
        /// </summary>
        public const int T_Timeout = 1;

        public const int T_Dead = 2;

        /// <summary>
        /// The summon desc is parameter 1 and its position, a Vec3, is parameter 2.
        /// </summary>
        public const int ID_SummonDesc = 1;

        public const int ID_SummonPos = 2;

        public TimeoutRemoveSummonActionInfo()
        {
            mId = 3008;
            // The countdown defaults to 10 seconds.
            During = Fix.ToFix(10);
            ActiveState = 0;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] s = new string[]{
                "时机:",
                "   1:T_Timeout倒计时结束以后的调用",
                "   2:T_Dead召唤物死亡的处理",
                "可获取的参数:",
                "   1:ID_SummonDesc(DescInfo)",
                "   2:ID_SummonPos(Vec3)",
                };
                return s;
            }
        }

        public override void OnSave()
        {
            base.OnSave();
        }

        private void AddRes(string resName)
        {
            if (StringExt.Filled(resName))
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }
}
