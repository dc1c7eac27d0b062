/*
 * Editor data for one attack stage. Artist fields choose the animation, an effect and its attach
 * point, designer fields set next-stage timing and interruptibility, and coder fields set an
 * optional hero voice with delay and looping. OnSave runs the base saving first, then registers
 * the effect and voice names in resource collections so they are gathered with the skill.
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 攻击动作信息
    /// </summary>
    [Serializable]
    public class AttackActionInfo : EditorInfo
    {
        /// <summary>
        /// 攻击动作名称
        /// </summary>
        [Action("攻击动作名称", "artist", "AttackActionName", E_EditType.ANIMATION)]
        public string AttackActionName { get; set; }

        /// <summary>
        /// 攻击阶段挂载特效
        /// </summary>
        [Action("攻击阶段挂载特效", "artist", "AttackEffect", E_EditType.EFFECT)]
        public string AttackEffect { get; set; }

        [Action("攻击阶段挂载点", "artist", "EffectAttachPoint", E_EditType.ENUM)]
        public E_AttachPoint EffectAttachPoint { get; set; }

        /// <summary>
        /// 创建下一阶段时间
        /// </summary>
        [Action("创建下一阶段时间", "designer", "CreateNextTime", E_EditType.INPUT)]
        public LFixed CreateNextTime { get; set; }
        /// <summary>
        /// 是否能被打断
        /// </summary>
        [Action("是否能被打断", "designer", "IsInterrupt", E_EditType.INPUT)]
        public bool IsInterrupt { get; set; }
        /// <summary>
        /// 英雄说话声音
        /// </summary>
        [Action("英雄说话声音", "coder", "HeroSpeakVoice", E_EditType.INPUT)]
        public string HeroSpeakVoice { get; set; }
        /// <summary>
        /// 英雄说话声音延迟
        /// </summary>
        [Action("延迟播放英雄说话声音", "coder", "HeroSpeakVoiceDelay", E_EditType.INPUT)]
        public LFixed HeroSpeakVoiceDelay { get; set; }
        /// <summary>
        /// 是否循环播放
        /// </summary>
        [Action("是否重复播放英雄说话声音", "coder", "HeroSpeakVoiceIsLoop", E_EditType.INPUT)]
        public bool HeroSpeakVoiceIsLoop { get; set; }

        public AttackActionInfo()
        {
            // mId is fixed at 2 for this class, and every string starts as string.Empty rather
            // than null, so OnSave never sees a null name from an untouched action.
            mId = 2;
            AttackActionName = string.Empty;
            AttackEffect = string.Empty;
            CreateNextTime = LFixed.zero;
            IsInterrupt = false;
            EffectAttachPoint = E_AttachPoint.FIRE;
            HeroSpeakVoice = string.Empty;
            HeroSpeakVoiceDelay = LFixed.zero;
            HeroSpeakVoiceIsLoop = false;
        }

        public override void OnSave()
        {
            // Base saving runs first; this class then appends its own resource names.
            base.OnSave();

            //技能特效资源收集
            if (StringExt.Filled(AttackEffect))
            {
                // The effect is recorded twice, as a name in mSkillRes and through
                // AddSkillEffectConfig, and both steps are skipped when StringExt.Filled rejects
                // the name.
                mSkillRes.Add(AttackEffect);
                //战斗表现配置
                AddSkillEffectConfig(AttackEffect);
            }
            //英雄说话声音
            if (StringExt.Filled(HeroSpeakVoice))
            {
                // The voice name goes to ActionVoiceRes, a separate collection from mSkillRes; the
                // delay and loop settings are not registered.
                ActionVoiceRes.Add(HeroSpeakVoice);
            }
        }
    }
}
