/*
 * Configures an action that repeats the child action ChildActionID, either Count times or, per its
 * label, a count derived from SumTime and IntervalTime when Count is 0. It can also start a
 * terminal action on a chosen trigger. Inherited and spread parameter lists are stored as
 * '|'-separated strings. OnSave runs the base save and then rebuilds three int lists from the
 * card-effect and talent strings, and the count list is the only one split with an explicit ','
 * separator.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace DRALEBEX
{
    [Serializable]
    //增加固定次数的原子执行，可以用于连续性伤害等等；
    public class CommonPluralActionInfo : EditorInfoNew
    {
        /// <summary>
        /// TerminalActionEventID starts at -1, and CountCEIDList is created here so it is non-null
        /// before the first save. SumTimeCardEffectIDL and SumTimeTalentIDL stay null until OnSave
        /// runs, and SumTimeTalent starts as null.
        /// </summary>
        public CommonPluralActionInfo()
        {
            mId = 1005;

            TerminalActionEventID = -1;
            SumTimeCardEffect = string.Empty;
            CountCardEffect = string.Empty;
            CountCEIDList = new List<int>();
        }
        /// <summary>
        /// Builds a new array on every get; both triggers apply to the CONSTTIME type, one when it
        /// ends and one when the creation count is reached.
        /// </summary>
        public override string[] opportunityExplain
        {
            get
            {
                string[] help = {
                    "时机id：",
                    "   id = 1 : CONSTTIME类型结束时触发时机",
                    "   id = 2 : CONSTTIME类型达到创建次数后触发"
                };
                return help;
            }
        }
        [ActionAttribute("类型", "coder", "PluraActionType", E_EditType.ENUM)]
        public PluraActionType PluraActionType { get; set; }

        [ActionAttribute("继承参数列表(传递 '|'分隔)", "coder", "InheritParamList", E_EditType.INPUT)]
        public string InheritParamList { get; set; }

        [ActionAttribute("传播参数列表(传递 '|'分隔)", "coder", "SpreadParamList", E_EditType.INPUT)]
        public string SpreadParamList { get; set; }

        [ActionAttribute("子原子id", "coder", "ChildActionID", E_EditType.INPUT)]
        public int ChildActionID { get; set; }

        /// <summary>
        /// Per its label, 0 means the count is worked out from total time over interval, so a
        /// SumTime of 3 and an IntervalTime of 0.5 would give 6. This class only stores the value
        /// and does no division.
        /// </summary>
        [ActionAttribute("子原子重复数量(填0时，通过总时长/间隔时间)", "coder", "Count", E_EditType.INPUT)]
        public int Count { get; set; }

        [ActionAttribute("子原子重复数量卡牌效果", "coder", "CountCardEffect", E_EditType.INPUT)]
        public string CountCardEffect { get; set; }
        /// <summary>
        /// Has no ActionAttribute; OnSave fills it from CountCardEffect.
        /// </summary>
        public List<int> CountCEIDList { get; set; }

        [ActionAttribute("间隔时间", "coder", "IntervalTime", E_EditType.INPUT)]
        public LFixed IntervalTime { get; set; }

        [ActionAttribute("总时长", "coder", "SumTime", E_EditType.INPUT)]
        public LFixed SumTime { get; set; }

        [ActionAttribute("总时长卡牌效果", "coder", "SumTimeCardEffect", E_EditType.INPUT)]
        public string SumTimeCardEffect { get; set; }
        /// <summary>
        /// Rebuilt from SumTimeCardEffect in OnSave.
        /// </summary>
        public List<int> SumTimeCardEffectIDL { get; set; }

        [ActionAttribute("总时长天赋列表", "coder", "SumTimeTalent", E_EditType.INPUT)]
        public string SumTimeTalent { get; set; }
        /// <summary>
        /// Rebuilt from SumTimeTalent in OnSave.
        /// </summary>
        public List<int> SumTimeTalentIDL { get; set; }



        [ActionAttribute("末端原子id", "coder", "TerminalActionID", E_EditType.INPUT)]
        public int TerminalActionID { get; set; }
        /// <summary>
        /// Defaults to -1 from the constructor.
        /// </summary>
        [ActionAttribute("末端原子时机id", "coder", "TerminalActionEventID", E_EditType.INPUT)]
        public int TerminalActionEventID { get; set; }

        /// <summary>
        /// Each list is created when null or cleared otherwise, then replaced when its string is
        /// filled, so an unfilled string leaves an empty list rather than stale ids.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();

            if (SumTimeCardEffectIDL == null )
            {
                SumTimeCardEffectIDL = new List<int>();
            }
            else
            {
                SumTimeCardEffectIDL.Clear();
            }
            if (SumTimeCardEffect.Filled())
            {
                SumTimeCardEffectIDL = SumTimeCardEffect.SplitToIntList();
            }

            if (SumTimeTalentIDL == null)
            {
                SumTimeTalentIDL = new List<int>();
            }
            else
            {
                SumTimeTalentIDL.Clear();
            }
            if (SumTimeTalent.Filled())
            {
                SumTimeTalentIDL = SumTimeTalent.SplitToIntList();
            }

            if (CountCEIDList == null)
            {
                CountCEIDList = new List<int>();
            }
            else
            {
                CountCEIDList.Clear();
            }
            if (CountCardEffect.Filled())
            {
                // Only this split passes ',' explicitly; the other two lists use SplitToIntList's
                // default separator.
                CountCEIDList = CountCardEffect.SplitToIntList(',');
            }
        }
    }
}
