/*
 * Configures an action that runs repeatedly on a timer, with OnceTime per run, TotalTime overall
 * and UseTime as a target time. It can run once at start, add to or reset a combo count, take its
 * interval from a buff and pass its parent on. Triggers fire on each run, on even or odd combo
 * counts, at the end and when the target time is first reached, and children use the parent
 * action's parameters. OnSave turns the comma-separated ParentParams text into ParentParamsList.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    [System.Serializable]
    public class ContinueExecuteActionInfo : EditorInfoNew
    {
        /// <summary>
        /// A public field rather than a property. The constructor gives it an empty list and OnSave
        /// rebuilds it from ParentParams, so values written to it directly are replaced on save.
        /// </summary>
        public List<int> ParentParamsList;
        public ContinueExecuteActionInfo()
        {
            mId = 1044;
            // Passing the parent is on by default, while start execution and combo reset are off
            // and all three times start at zero.
            IsTransmitParent = true;
            StartExecute = false;
            ResetCombo = false;
            OnceTime = LFixed.zero;
            TotalTime = LFixed.zero;
            UseTime = LFixed.zero;

            ParentParamsList = new List<int>();
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] arr = new string[]
                {
                    "时机id:",
                        "   id = 1 : 每触发一次",
                        "   id = 2 : 连击数为双数时",
                        "   id = 3 : 连击数为单数时",
                        "   id = 4 : 结束时触发",
                        "   id = 5 : 时间第一次到达指定",
                    "参数id:",
                        "   用父原子的参数",
                };
                return arr;
            }
        }

        [Action("独立于技能存在", EditorInfo.EditIndex.coder)]
        public bool PutInActionRoot
        {
            get;
            set;
        }

        [Action("是否传递parent", EditorInfo.EditIndex.coder)]
        public bool IsTransmitParent
        {
            get;
            set;
        }

        [Action("从父原子继承的参数", EditorInfo.EditIndex.coder)]
        public string ParentParams
        {
            get;
            set;
        }

        [Action("Start执行一次", EditorInfo.EditIndex.coder)]
        public bool StartExecute
        {
            get;
            set;
        }

        [Action("每次执行时间", EditorInfo.EditIndex.coder)]
        public LFixed OnceTime
        {
            get;
            set;
        }

        [Action("总持续时间", EditorInfo.EditIndex.coder)]
        public LFixed TotalTime
        {
            get;
            set;
        }

        [Action("指定到达某时间", EditorInfo.EditIndex.coder)]
        public LFixed UseTime
        {
            get;
            set;
        }

        /// <summary>
        /// Left at 0 by the constructor; its label says OnceTime is used when no buff is given.
        /// </summary>
        [Action("从buff中读取值，不填则用OnceTime", EditorInfo.EditIndex.coder)]
        public int BuffId
        {
            get;
            set;
        }

        [Action("是否增加Combo", EditorInfo.EditIndex.coder)]
        public bool AddCombo
        {
            get;
            set;
        }

        [Action("开始时重置Combo", EditorInfo.EditIndex.coder)]
        public bool ResetCombo
        {
            get;
            set;
        }
        public override void OnSave()
        {
            base.OnSave();

            if (ParentParamsList == null)
            {
                ParentParamsList = new List<int>();
            }
            else
            {
                // Clearing first means a blank ParentParams saves as an empty list.
                ParentParamsList.Clear();
            }
            if (ParentParams.Filled())
            {
                // A filled text replaces the cleared list with the result of SplitToIntList(',').
                ParentParamsList = ParentParams.SplitToIntList(',');
            }
        }
    }
}
