/*
 * Editor data for how units inside an explosion react: whether they play a hit animation, an
 * effect attached on hit, and the delay before the next stage is created. On save a HitEffect that
 * passes Filled joins mSkillRes and is registered with AddSkillEffectConfig.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 爆炸范围内的单位的反应
    /// </summary>
    [Serializable]
    public class ExplosionHitInfo : EditorInfo
    {
        public ExplosionHitInfo()
        {
            mId = E_SkillAction.ExplosionHit_Skill_Action;
            IsPlayHitAction = false;
            HitEffect = string.Empty;
            CreateNextTime = LFixed.zero;
        }
        /// <summary>
        /// A bool edited through an INPUT field; it starts false, so the hit animation stays off
        /// until a designer turns it on.
        /// </summary>
        [Action("是否播放受击动作", "designer", "IsPlayHitAction", EditType:E_EditType.INPUT)]
        public bool IsPlayHitAction { get; set; }

        [Action("受击阶段挂载特效", "artist", "HitEffect", EditType:E_EditType.EFFECT)]
        public string HitEffect { get; set; }

        [Action("创建下一阶段时间", "designer", "CreateNextTime", EditType:E_EditType.INPUT)]
        public LFixed CreateNextTime { get; set; }

        public override void OnSave()
        {
            base.OnSave();
            if (HitEffect.Filled())
            {
                //添加资源
                this.mSkillRes.Add(HitEffect);
                AddSkillEffectConfig(HitEffect);
            }
        }
    }
}
