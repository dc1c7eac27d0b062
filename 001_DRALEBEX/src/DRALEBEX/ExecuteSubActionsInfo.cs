/*
 * Runs a set of child actions, optionally at random, spaced DeltaTime apart or fired by events,
 * with parameters pulled from the parent. The designer enters both lists as comma-separated text.
 * OnSave turns SubActions into SubActionsList and ParentParams into ParentParamList, so those
 * lists are only current after a save.
 */
namespace DRALEBEX
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class ExecuteSubActionsInfo : EditorInfoNew
    {
        /// <summary>
        /// Both lists and both strings start empty, so a save before any edit produces empty lists.
        /// </summary>
        public ExecuteSubActionsInfo()
        {
            mId = 4009;
            SubActionsList = new List<int>();
            ParentParamList = new List<int>();

            SubActions = string.Empty;
            ParentParams = string.Empty;
            UseRandom = false;
        }

        #region 外部生成属性

        public override string[] opportunityExplain
        {
            get
            {
                string[] arr =
                {
                    "时机id:",
                   
                    "参数id:",

                };
                return arr;
            }
        }

        #endregion

        #region 内部生成属性

        [ActionAttribute("从父原子获取的参数列表", "coder")]
        public string ParentParams { get; set; }

        [ActionAttribute("子节点列表", "coder")]
        public string SubActions { get; set; }

        [ActionAttribute("是否随机", "coder")]
        public bool UseRandom { get; set; }

        [ActionAttribute("子原子执行间隔", "coder")]
        public LFixed DeltaTime { get; set; }

        [ActionAttribute("用事件触发子原子", "coder")]
        public bool TriggerByEvent { get; set; }

        #endregion



        /// <summary>
        /// OnSave builds this list from SubActions, so any direct edit is replaced on the next
        /// save.
        /// </summary>
        public List<int> SubActionsList { get; set; }

        public List<int> ParentParamList { get; set; }

        public override void OnSave()
        {
            base.OnSave();
            // An existing list is reused and cleared, so repeated saves rebuild it instead of
            // appending to it. A null set through the public setter is replaced with a new list.
            if (SubActionsList == null)
            {
                SubActionsList = new List<int>();
            }
            else
            {
                SubActionsList.Clear();
            }

            if (SubActions.Filled())
            {
                var splits = SubActions.Split(',');
                for (var i = 0; i < splits.Length; i++)
                {
                    var elem = splits[i];
                    int idx;
                    // Tokens that are not integers are dropped silently, and order and duplicates
                    // are kept. For example, "3, 5,x,,7" gives [3, 5, 7]: TryParse accepts
                    // surrounding spaces but rejects letters, empty pieces and values beyond int
                    // range.
                    if (int.TryParse(elem, out idx))
                    {
                        SubActionsList.Add(idx);
                    }
                }
            }

            if (ParentParamList == null)
            {
                ParentParamList = new List<int>();
            }
            else
            {
                ParentParamList.Clear();
            }

            if (ParentParams.Filled())
            {
                var splits = ParentParams.Split(',');
                for (var i = 0; i < splits.Length; i++)
                {
                    var elem = splits[i];
                    int idx;
                    if (int.TryParse(elem, out idx))
                    {
                        ParentParamList.Add(idx);
                    }
                }
            }
        }
    }
}
