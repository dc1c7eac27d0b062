/*
 * Holds the settings for a step with ID 2011 that stops the current action. Options limit the stop
 * to the upper body, set a priority, and keep movement going. Saving defers to the base class.
 */
using System;

namespace DRALEBEX
{
    [Serializable]
    public class StopActionInstantActionInfo : EditorInfoNew
    {
        [ActionAttribute("是否只停上半身动作", "coder", "isOnlyUpBody", DRALEBEX.E_EditType.INPUT)]
        public bool isOnlyUpBody { get; set; }

        /// <summary>
        /// The constructor does not set this, so it starts at the enum's default (zero) value.
        /// </summary>
        [ActionAttribute("动作优先级", "coder", "Priority", DRALEBEX.E_EditType.ENUM)]
        public E_ActionPriority Priority { get; set; }
        
        [ActionAttribute("不停止移动", "coder", "DontStopMove", DRALEBEX.E_EditType.INPUT)]
        public bool DontStopMove { get; set; }

        /// <summary>
        /// Both flags start false, so by default the whole-body action stops and movement stops
        /// too.
        /// </summary>
        public StopActionInstantActionInfo()
        {
            mId = 2011;
            isOnlyUpBody = false;
            DontStopMove = false;
        }

        public override string[] opportunityExplain
        {
            get
            {
                // No trigger or parameter ids are listed for this step.
                string[] s = new string[] { };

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
