/*
 * Editor configuration for an instant plural action, tagged E_ActionType.PluralInstantAction. Its
 * single field, ChildCount, is the number of times the follow-up atom repeats. The help text lists
 * timing id 1 as the point where one follow-up atom is created.
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 即时复数行为
    /// </summary>
    [Serializable]
    public class PluralInstantActionInfo : EditorInfoNew
    {
        /// <summary>
        /// ChildCount is left at 0 here.
        /// </summary>
        public PluralInstantActionInfo() : base()
        {
            mId = E_ActionType.PluralInstantAction;
        }

        [ActionAttribute("后置原子重复次数", "designer", "ChildCount", E_EditType.INPUT, null)]
        public int ChildCount { get; set; }

        // 时机
        public override string[] opportunityExplain
        {
            get
            {
                string[] opportunity =
                {
                "时机id:",
                "   id = 1 : 此时机创建一个后置原子"
                };

                return opportunity;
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
