/*
 * Checks whether an attack counts as a stealth-breaking strike, using the value the parent passes
 * in ParentParam. Trigger 1 fires when it is one and trigger 2 when it is not.
 */
namespace DRALEBEX
{
    using System;

    [Serializable]
    public class ExitHidingAttackInfo : EditorInfoNew
    {
        public ExitHidingAttackInfo()
        {
            mId = 2082;
        }

        #region 外部生成属性

        public override string[] opportunityExplain
        {
            get
            {
                string[] arr =
                {
                    "时机id：",
                    "    id = 1 : 是破隐一击",
                    "    id = 2 : 不是破隐一击",
                };
                return arr;
            }
        }

        #endregion

        #region 内部生成属性

        [ActionAttribute("父原子传来的具体值", "designer")]
        public string ParentParam { get; set; }

        #endregion
    }
}
