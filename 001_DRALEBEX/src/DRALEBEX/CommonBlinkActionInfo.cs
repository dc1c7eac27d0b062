/*
 * Editor options for a blink action that moves to a target unit or point. It has one trigger,
 * fired when the blink finishes, and two position parameters: the start and the destination.
 * OnSave only calls the base class, so the two target strings are kept exactly as entered.
 */
using System;
using TBL;

namespace DRALEBEX
{
    [Serializable]
    public class CommonBlinkActionInfo : EditorInfoNew
    {
        public CommonBlinkActionInfo()
        {
            // Action-type id 2062; no other defaults are set.
            mId = 2062;
        }

        public override string[] opportunityExplain
        {
            get
            {

                //需要达到什么条件才执行
                string[] explains =
                {
                    "时机id:",
                    "   id = 1 : 闪烁完成时",
                    string.Empty,

                    "参数id:",
                    "   id = 1 : 闪烁开始位置(V3 逻辑)",
                    "   id = 2 : 闪烁目标位置(V3 逻辑)"
                };

                return explains;
            }
        }

        public override void OnSave()
        {
            base.OnSave();
        }

        private void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }

        [Action("闪烁的目标(DescInfo 逻辑)", "coder", "Target", E_EditType.INPUT)]
        public string Target
        {
            get;
            set;
        }

        [Action("闪烁的位置(Vec 逻辑)", "coder", "TargetPoint", E_EditType.INPUT)]
        public string TargetPoint
        {
            get;
            set;
        }
    }

}
