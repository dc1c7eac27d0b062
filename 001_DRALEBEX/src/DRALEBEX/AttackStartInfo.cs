/*
 * Holds the editor settings for the start of an attack: the attack and loop animation names, the
 * attached effect and its attach point, timing values, facing and movement behaviour, how an
 * interruption or a finish stops the skill, and action and voice audio. The constructor seeds the
 * defaults. Each Action attribute exposes a property to the editor with a label, a role tag, the
 * property's own name and an edit type. opportunityExplain supplies the help text. OnSave runs the
 * base save first and then registers the effect and audio names as resources.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    [Serializable]
    public class AttackStartInfo : EditorInfoNew
    {
        public AttackStartInfo()
            : base()
        {
            // mId is a fixed value for this kind of atom; every class in this set assigns its own,
            // different mId.
            mId = 1001;
            // The three name strings start as string.Empty. Properties not set here keep C#
            // defaults: WaitEffectFinish, MoveCancelEndAction, ActionAudioIsLoop and
            // HeroSpeakVoiceIsLoop start false, and CreateNextTimeParam, ActionAudio and
            // HeroSpeakVoice start null.
            AttackActionName = string.Empty;
            ContinueActionName = string.Empty;
            AttackEffect = string.Empty;
            EffectAttachPoint = E_AttachPoint.FIRE;
            CreateNextTime = LFixed.zero;
            // Facing is on by default, so the caster turns toward the target and, through
            // IsAwaysLookAtTarget, keeps facing it.
            IsLookAtTarget = true;
            IsAwaysLookAtTarget = true;
            IsActionConfigTime = true;
            IsStopMove = false;
            PlayDownOnMove = false;
            NeedBindHero = false;
            // By default both an interruption and a normal finish stop or reset the skill, and
            // IsCtrlAction leaves stopping the action to this atom.
            IsStopSkillInBreak = true;
            IsStopSkillInFinish = true;
            IsTransmitParent = false;
            IsCtrlAction = true;
            UseForceStopFinish = false;
            StopReload = false;
            Delay = LFixed.zero;
            DontCreateOrder = false;
            IsIgnoreCtlBuff = false;
            IsUseSkillGray = false;
            IsImpactContainSelf = false;
            PreActionFinishTime = LFixed.zero;
            IsFireStateUseCreateNextTime = false;
            IsForceStopSkill = false;
            DontImactSkills = false;
            IsReserveLook = false;
            // randomInt starts at 100; its label describes it as the hero shout probability in
            // percent.
            randomInt = 100;
            DontStopHiding = false;
        }

        /// <summary>
        /// Builds a new array on each read. It lists ten timing ids: wind-up done, wind-up start,
        /// finish, interrupted, start effect done, action done, reset, interrupted during or
        /// outside the wind-up, and movement start during the wind-up. It lists four parameter ids
        /// taken at wind-up start: caster logic position, picked position, whether the hit breaks
        /// stealth, and move direction.
        /// </summary>
        public override string[] opportunityExplain
        {
            get
            {
                string[] result = new string[]
                    {
                      "时机id:",
                      "   id = 1 : 抬手完成开始技能的时机",
                      "   id = 2 : 前摇执行开始阶段的时机",
                      "   id = 3 : Finish的时机",
                      "   id = 4 : 被打断的时机",
                      "   id = 5 : 起手特效播放完成时",
                      "   id = 6 : 动作播放完成时",
                      "   id = 7 : reset时",
                      "   id = 8 : 前摇期间被打断的时机",
                      "   id = 9 : 非前摇期间被打断的时机",
                      "   id = 10 : 前摇执行开始移动的时机",
                      "参数id:",
                      "   id = 1 : 前摇开始时的释放者逻辑位置（Vec3 逻辑）",
                      "   id = 2 : 前摇开始时的释放者点选的位置（Vec3 逻辑）",
                      "   id = 3 : 是否是破隐一击",
                      "   id = 4 : 前摇开始时的释放者移动的方向（Vec3 逻辑）",
                    };
                return result;
            }
        }

        [Action("不需要创建Order", "coder", "DontCreateOrder", E_EditType.INPUT)]
        public bool DontCreateOrder { get; set; }

        [Action("是否传递parent", "coder", "IsTransmitParent", E_EditType.INPUT)]
        public bool IsTransmitParent { get; set; }

        [Action("攻动作名称", "designer", "AttackActionName", E_EditType.ANIMATION)]
        public string AttackActionName { get; set; }

        [Action("循环动作名称", "designer", "ContinueActionName", E_EditType.ANIMATION)]
        public string ContinueActionName { get; set; }

        [Action("攻击阶段挂载特效", "designer", "AttackEffect", E_EditType.EFFECT)]
        public string AttackEffect { get; set; }

        [Action("攻击阶段挂载点", "designer", "EffectAttachPoint", E_EditType.ENUM)]
        public E_AttachPoint EffectAttachPoint { get; set; }

        [Action("挂载特效是否需要绑定", "designer", "NeedBindHero", E_EditType.INPUT)]
        public bool NeedBindHero { get; set; }

        [Action("是否需要等待特效播完", "designer", "WaitEffectFinish", E_EditType.INPUT)]
        public bool WaitEffectFinish { get; set; }

        [Action("是否使用动作时间作为结束时机", "designer", "IsActionConfigTime", E_EditType.INPUT)]
        public bool IsActionConfigTime { get; set; }

        [Action("技能出手时间点", "designer", "CreateNextTime", E_EditType.INPUT)]
        public LFixed CreateNextTime { get; set; }

        [Action("技能出手时间点(LFixed)", "coder", "CreateNextTimeParam", E_EditType.INPUT)]
        public string CreateNextTimeParam { get; set; }

        [Action("是否不禁用其他技能", "coder", "DontImactSkills", E_EditType.INPUT)]
        public bool DontImactSkills { get; set; }

        [Action("技能不置灰", "coder", "IsUseSkillGray", E_EditType.INPUT)]
        public bool IsUseSkillGray { get; set; }

        [Action("是否禁用技能包括自身", "coder", "IsImpactContainSelf", E_EditType.INPUT)]
        public bool IsImpactContainSelf { get; set; }

        [Action("是否需要面向目标", "coder", "IsLookAtTarget", E_EditType.INPUT)]
        public bool IsLookAtTarget { get; set; }

        [Action("是否需要持续面向目标", "coder", "IsAwaysLookAtTarget", E_EditType.INPUT)]
        public bool IsAwaysLookAtTarget { get; set; }

        [Action("是否反向朝向", "coder", "IsReserveLook", E_EditType.INPUT)]
        public bool IsReserveLook { get; set; }

        [Action("移动是否取消后摇", "coder", "MoveCancelEndAction", E_EditType.INPUT)]
        public bool MoveCancelEndAction { get; set; }

        [Action("是否需要停止移动", "coder", "IsStopMove", E_EditType.INPUT)]
        public bool IsStopMove { get; set; }

        /// <summary>
        /// Starts at zero, which the label marks as the default wind-up end.
        /// </summary>
        [Action("前摇结束时间点(0为默认)", "designer", "PreActionFinishTime", E_EditType.INPUT)]
        public LFixed PreActionFinishTime { get; set; }

        [Action("是否不停止移动也播下半身动作", "coder", "PlayDownOnMove", E_EditType.INPUT)]
        public bool PlayDownOnMove { get; set; }

        [Action("被打断是否停止技能", "coder", "IsStopSkillInBreak", E_EditType.INPUT)]
        public bool IsStopSkillInBreak { get; set; }

        [Action("释放完成是否重置技能状态", "coder", "IsStopSkillInFinish", E_EditType.INPUT)]
        public bool IsStopSkillInFinish { get; set; }

        [Action("这个原子是否管理动作停止", "coder", "IsCtrlAction", E_EditType.INPUT)]
        public bool IsCtrlAction { get; set; }

        [Action("被打断是否需要触发完成", "coder", "UseForceStopFinish", E_EditType.INPUT)]
        public bool UseForceStopFinish { get; set; }

        [Action("是否需要强行打断换弹", "coder", "StopReload", E_EditType.INPUT)]
        public bool StopReload { get; set; }

        [Action("延迟播放特效", "coder", "Delay", E_EditType.INPUT)]
        public LFixed Delay { get; set; }

        [Action("动作播放声音", "coder", "ActionAudio", E_EditType.INPUT)]
        public string ActionAudio { get; set; }

        [Action("延迟播放动作播放声音", "coder", "ActionAudioDelay", E_EditType.INPUT)]
        public LFixed ActionAudioDelay { get; set; }

        [Action("是否重复播放动作声音", "coder", "ActionAudioIsLoop", E_EditType.INPUT)]
        public bool ActionAudioIsLoop { get; set; }

        [Action("英雄说话声音", "coder", "HeroSpeakVoice", E_EditType.INPUT)]
        public string HeroSpeakVoice { get; set; }

        [Action("延迟播放英雄说话声音", "coder", "HeroSpeakVoiceDelay", E_EditType.INPUT)]
        public LFixed HeroSpeakVoiceDelay { get; set; }

        [Action("是否重复播放英雄说话声音", "coder", "HeroSpeakVoiceIsLoop", E_EditType.INPUT)]
        public bool HeroSpeakVoiceIsLoop { get; set; }

        [Action("是否无视控制类Buff", "coder", "IsIgnoreCtlBuff", E_EditType.INPUT)]
        public bool IsIgnoreCtlBuff { get; set; }

        [Action("是否用出手时间作为正在开火时间", "coder", "IsFireStateUseCreateNextTime", E_EditType.INPUT)]
        public bool IsFireStateUseCreateNextTime { get; set; }

        [Action("是否强制停止技能", "coder", "IsForceStopSkill", E_EditType.INPUT)]
        public bool IsForceStopSkill { get; set; }

        [Action("播放英雄喊话概率(默认100%)", "coder", "randomInt", E_EditType.INPUT)]
        public int randomInt { get; set; }

        [Action("不打断隐身", "coder", "DontStopHiding", E_EditType.INPUT)]
        public bool DontStopHiding { get; set; }

        /// <summary>
        /// Resources are appended after base.OnSave has run, and only names that pass Filled() are
        /// recorded. The effect goes to both mSkillRes and AddSkillEffectConfig. HeroSpeakVoice and
        /// then ActionAudio go to ActionVoiceRes with no duplicate check, so an identical name in
        /// both is added twice.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();

            if (AttackEffect.Filled())
            {
                mSkillRes.Add(AttackEffect);
                AddSkillEffectConfig(AttackEffect);
            }
            if (HeroSpeakVoice.Filled())
            {
                this.ActionVoiceRes.Add(HeroSpeakVoice);
            }
            if (ActionAudio.Filled())
            {
                this.ActionVoiceRes.Add(ActionAudio);
            }
        }

    }
}
