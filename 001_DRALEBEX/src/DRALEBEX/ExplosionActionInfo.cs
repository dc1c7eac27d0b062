/*
 * Editor data for the explosion action: a range, one effect and the point that effect attaches to.
 * Saving registers an Effect that passes Filled in mSkillRes and with AddSkillEffectConfig after
 * the base save.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 爆炸技能原子动作
    /// </summary>
    [Serializable]
    public class ExplosionActionInfo : EditorInfo
    {
        public ExplosionActionInfo()
        {
            mId = E_SkillAction.Explosion_Skill_Action;
            Effect = string.Empty;
            EffectAttachPoint = E_AttachPoint.FIRE;
            ExplosionRange = LFixed.zero;
        }

        /// <summary>
        /// Edited through an INPUT field even though the label assigns it to the artist role, the
        /// same role given to the effect fields below.
        /// </summary>
        [Action("爆炸范围", "artist", "ExplosionRange", EditType:E_EditType.INPUT)]
        public LFixed ExplosionRange { get; set; }

        [Action("爆炸阶段挂载特效", "artist", "Effect", EditType:E_EditType.EFFECT)]
        public string Effect { get; set; }

        [Action("爆炸阶段挂载位置", "artist", "EffectAttachPoint", EditType:E_EditType.ENUM)]
        public E_AttachPoint EffectAttachPoint { get; set; }

        public override void OnSave()
        {
            base.OnSave();
            if (Effect.Filled())
            {
                //添加资源
                this.mSkillRes.Add(Effect);
                AddSkillEffectConfig(Effect);
            }
        }
    }
}
