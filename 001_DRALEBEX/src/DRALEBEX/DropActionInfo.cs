/*
 * Editor data for the drop phase, holding one effect name; on save a DropEffect that passes Filled
 * joins mSkillRes and is registered with AddSkillEffectConfig. It derives from EditorInfo and
 * overrides no opportunityExplain.
 */
using UnityEngine;
using System;

namespace DRALEBEX
{
    /**
     *坠落阶段技能原子动作
     */
    [Serializable]
    public class DropActionInfo : EditorInfo
    {
        public DropActionInfo()
        {
            mId = E_SkillAction.Drop_Skill_Action;
            DropEffect = string.Empty;
        }
        [Action("掉落阶段挂载特效", "designer", "DropEffect", EditType: E_EditType.EFFECT)]
        public string DropEffect { get; set; }

        public override void OnSave()
        {
            base.OnSave();
            if (DropEffect.Filled())
            {
                //添加资源
                mSkillRes.Add(DropEffect);
                AddSkillEffectConfig(DropEffect);
            }
        }
    }
}
