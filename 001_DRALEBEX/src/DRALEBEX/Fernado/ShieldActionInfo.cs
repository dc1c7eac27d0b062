/*
 * Editor data for the shield action: a character animation and three effects, for opening, holding
 * and closing the shield, each with its own attach point, plus a comma-separated list of shield
 * card effects. OnSave registers each effect that passes Filled in mSkillRes and with
 * AddSkillEffectConfig, then rebuilds ShildCardEffectList from ShildCardEffect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX.Fernado
{
    /// <summary>
    /// 盾牌技能原子动作
    /// </summary>
    [Serializable()]
    public class ShieldActionInfo : EditorInfo
    {
        public ShieldActionInfo()
        {
            mId = E_SkillAction.Shield_Skill_Action;
            ActionName = string.Empty;
            Effect = string.Empty;
            // All three effects default to attach point BODY_3, so an artist only needs to change
            // the point for a phase that differs.
            EffectAttachPoint = E_AttachPoint.BODY_3;
            CloseEffect = string.Empty;
            CEffectAttachPoint = E_AttachPoint.BODY_3;
            OpenEffect = string.Empty;
            OEffectAttachPoint = E_AttachPoint.BODY_3;
            ShildCardEffectList = new List<int>();
        }
        [Action("角色动作名称", "artist", "ActionName", EditType: E_EditType.ANIMATION)]
        public string ActionName { get; set; }

        [Action("开启盾牌特效", "artist", "OpenEffect", EditType: E_EditType.EFFECT)]
        public string OpenEffect { get; set; }
        [Action("开启盾牌特效挂载点", "artist", "OEffectAttachPoint", EditType: E_EditType.ENUM)]
        public E_AttachPoint OEffectAttachPoint { get; set; }

        [Action("盾牌持续阶段特效", "artist", "Effect", EditType: E_EditType.EFFECT)]
        public string Effect { get; set; }
        [Action("特效挂接点", "artist", "EffectAttachPoint", EditType: E_EditType.ENUM)]
        public E_AttachPoint EffectAttachPoint { get; set; }


        [Action("关闭盾牌特效", "artist", "CloseEffect", EditType: E_EditType.EFFECT)]
        public string CloseEffect { get; set; }
        [Action("关闭盾牌特效挂载点", "artist", "CEffectAttachPoint", EditType: E_EditType.ENUM)]
        public E_AttachPoint CEffectAttachPoint { get; set; }

        /// <summary>
        /// Not set in the constructor; OnSave parses it with SplitToIntList(',') into
        /// ShildCardEffectList.
        /// </summary>
        [Action("盾牌卡牌效果", "designer", "ShildCardEffect", EditType: E_EditType.INPUT)]
        public string ShildCardEffect { get; set; }

        /// <summary>
        /// A derived list with no Action attribute; each save rewrites it from ShildCardEffect.
        /// </summary>
        public List<int> ShildCardEffectList { get; set; }


        public override void OnSave()
        {
            base.OnSave();
            if (Effect.Filled())
            {
                //添加资源
                this.mSkillRes.Add(Effect);
                AddSkillEffectConfig(Effect);
            }

            if (OpenEffect.Filled())
            {
                //添加资源
                this.mSkillRes.Add(OpenEffect);
                AddSkillEffectConfig(OpenEffect);
            }
            if (CloseEffect.Filled())
            {
                //添加资源
                this.mSkillRes.Add(CloseEffect);
                AddSkillEffectConfig(CloseEffect);
            }
            // The null check keeps Clear from throwing if the list was set to null; after it, an
            // empty ShildCardEffect leaves an empty list instead of the last saved ids.
            if (this.ShildCardEffectList == null)
            {
                this.ShildCardEffectList = new List<int>();
            }
            else
            {
                this.ShildCardEffectList.Clear();
            }
            if (this.ShildCardEffect.Filled())
            {
                // A filled text replaces the cleared list with the result of SplitToIntList.
                this.ShildCardEffectList = this.ShildCardEffect.SplitToIntList(',');
            }
        }
    }
}
