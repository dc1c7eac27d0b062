/*
 * Editor data for the attack-action sensing ball: an attack animation, an effect with its attach
 * point, the delay before the next stage is created and whether the action can be interrupted. On
 * save an AttackEffect that passes Filled is added to mSkillRes and registered with
 * AddSkillEffectConfig.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 攻击动作感知球技能原子动作
    /// </summary>
    [Serializable()]
    public class FireBallAckActInfo : EditorInfo
    {
        public FireBallAckActInfo()
        {
            mId = E_SkillAction.FireBallAck_Skill_Action;
            AttackActionName = string.Empty;
            AttackEffect = string.Empty;
            CreateNextTime = LFixed.zero;
            IsInterrupt = false;
            EffectAttachPoint = E_AttachPoint.FIRE;
        }
        [Action("攻击动作名称", "artist", "AttackActionName", EditType: E_EditType.ANIMATION)]
        public string AttackActionName { get; set; }

        [Action("攻击阶段挂载特效","artist" ,"AttackEffect",EditType:E_EditType.EFFECT)]
        public string AttackEffect { get; set; }
        [Action("攻击阶段挂载点", "artist", "EffectAttachPoint", EditType: E_EditType.ENUM)]
        public E_AttachPoint EffectAttachPoint { get; set; }

        /// <summary>
        /// Unlike the other fields, its attribute gives no EditType argument; the constructor
        /// starts it at LFixed.zero.
        /// </summary>
        [Action("创建下一阶段时间", "designer", "CreateNextTime")]
        public LFixed CreateNextTime { get; set; }

        [Action("是否能被打断", "designer", "IsInterrupt", EditType:E_EditType.INPUT)]
        public bool IsInterrupt { get; set; }

        public override void OnSave()
        {
            base.OnSave();
            if (AttackEffect.Filled())
            {
                //添加资源
                this.mSkillRes.Add(AttackEffect);
                AddSkillEffectConfig(AttackEffect);
            }
        }
    }
}
