/*
 * Editor data for the death action: the animation to play, an effect attached during death and how
 * long death lasts. On save, after the base save has run, a DeadEffect that passes Filled is
 * appended to mSkillRes and registered through AddSkillEffectConfig.
 */
using UnityEngine;
using System;

namespace DRALEBEX
{
    /**
     *死亡技能原子动作
     */
    [Serializable]
    public class DeadActionInfo : EditorInfoNew
    {
        public DeadActionInfo() : base()
        {
            mId = E_SkillAction.Dead_Skill_Action;
            DeadActionName = string.Empty;
            DeadEffect = string.Empty;
            DeadDuration = Fix.ToFix(2);
        }
        public override string[] opportunityExplain
        {
            get
            {
                // Returning null declares no timing or parameter explanation, unlike sibling
                // actions that return string arrays.
                return null;
            }
        }

        [Action("死亡动作名称", "artist", "DeadActionName", EditType: E_EditType.ANIMATION)]
        public string DeadActionName { get; set; }

        [Action("死亡阶段挂载特效", "artist", "DeadEffect", EditType: E_EditType.EFFECT)]
        public string DeadEffect { get; set; }

        [Action("死亡时长", "designer", "DeadDuration", EditType: E_EditType.INPUT)]
        public LFixed DeadDuration { get; set; }

        public override void OnSave()
        {
            base.OnSave();
            if (DeadEffect.Filled())
            {
                //添加资源
                this.mSkillRes.Add(DeadEffect);
                AddSkillEffectConfig(DeadEffect);
            }
        }
    }
}
