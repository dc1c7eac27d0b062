/*
 * Calls a function on an action handed in by the parent. Fun picks the function, where 1 is listed
 * as InvokeStopAction, and IActionTarget names the action. Trigger 1 fires after the call.
 */
namespace DRALEBEX
{
    using System;

    // 2046                 执行传入的IAcion
    [Serializable]
    public class ExecuteIActionActionInfo : EditorInfoNew
    {
        /// <summary>
        /// Fun starts at 0, which matches no function listed in the help, and the target string
        /// starts empty.
        /// </summary>
        public ExecuteIActionActionInfo()
        {
            mId = 2046;
            Fun = 0;
            IActionTarget = string.Empty;
        }

        #region 外部生成属性

        public override string[] opportunityExplain
        {
            get
            {
                string[] arr =
                {
                    "时机：",
                    "1 执行函数后",
                    "函数类型",
                    "1 InvokeStopAction",
                    
                };
                return arr;
            }
        }

        #endregion

        #region 内部生成属性

        [ActionAttribute("需要调用的函数", "designer")]
        public int Fun { get; set; }

        [ActionAttribute("执行原子", "designer")]
        public string IActionTarget { get; set; }

        #endregion

        public override void OnSave()
        {
            base.OnSave();
        }

        /// <summary>
        /// Adds a name to the resources only when Filled() accepts it.
        /// </summary>
        void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }
}
