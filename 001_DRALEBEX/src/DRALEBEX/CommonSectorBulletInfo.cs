/*
 * Configures a fan of bullets that repeats ChildActionID Count times within the SectorRange angle,
 * timed by IntervalTime and SumTime, with inherited and spread parameter lists given as
 * '|'-separated strings. The help text gives parameter 1 as each bullet's angle offset. OnSave
 * only calls the base save, so nothing is derived or registered here.
 */
using UnityEngine;
using System;

namespace DRALEBEX
{
    [Serializable]
    //扇形的子弹射出
    public class CommonSectorBulletInfo : EditorInfoNew
    {
        /// <summary>
        /// Strings start empty and the numbers start at zero; ChildActionID and SectorRange are not
        /// set and keep their C# defaults.
        /// </summary>
        public CommonSectorBulletInfo()
        {
            mId = 1059;

            InheritParamList = string.Empty;
            SpreadParamList = string.Empty;
            Count = 0;
            IntervalTime = LFixed.zero;
            SumTime = LFixed.zero;
        }
        /// <summary>
        /// Builds a new array on every get; it uses the same two CONSTTIME triggers as
        /// CommonPluralActionInfo and adds one parameter.
        /// </summary>
        public override string[] opportunityExplain
        {
            get
            {
                string[] help = {
                    "时机id：",
                    "   id = 1 : CONSTTIME类型结束时触发时机",
                    "   id = 2 : CONSTTIME类型达到创建次数后触发",
                    "参数：",
                    "1：射出子弹角度偏移",
                };
                return help;
            }
        }

        [ActionAttribute("继承参数列表(传递 '|'分隔)", "coder", "InheritParamList", E_EditType.INPUT)]
        public string InheritParamList { get; set; }

        [ActionAttribute("传播参数列表(传递 '|'分隔)", "coder", "SpreadParamList", E_EditType.INPUT)]
        public string SpreadParamList { get; set; }

        [ActionAttribute("子原子id", "coder", "ChildActionID", E_EditType.INPUT)]
        public int ChildActionID { get; set; }

        [ActionAttribute("子原子重复数量", "coder", "Count", E_EditType.INPUT)]
        public int Count { get; set; }

        [ActionAttribute("间隔时间", "coder", "IntervalTime", E_EditType.INPUT)]
        public LFixed IntervalTime { get; set; }

        [ActionAttribute("总时长", "coder", "SumTime", E_EditType.INPUT)]
        public LFixed SumTime { get; set; }

        [ActionAttribute("角度范围", "coder", "SectorRange", E_EditType.INPUT)]
        public LFixed SectorRange { get; set; }



        public override void OnSave()
        {
            base.OnSave();

        }
    }
}
