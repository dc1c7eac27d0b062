/*
 * Keeps the settings of a skill's prepare stage: animation, effect and attach point, the time at
 * which the next stage is created, whether it can be interrupted, an angle offset, and an action
 * sound with a delay and a loop flag. OnSave runs base.OnSave, then sends the effect to mSkillRes
 * and AddSkillEffectConfig and the sound to ActionVoiceRes, each only when filled.
 */
namespace DRALEBEX {

    [System.Serializable]
    public class PrepareAcitonInfo : EditorInfo
    {
        public PrepareAcitonInfo()
        {
            // Sets mId to 1. By default the effect attaches at E_AttachPoint.FIRE, with no angle
            // offset, no audio delay and no loop.
            mId = 1;
            PrepareActionName = string.Empty;
            PrepareEffect = string.Empty;
            CreateNextTime = LFixed.zero;
            IsInterrupt = false;
            EffectAttachPoint = E_AttachPoint.FIRE;
            DeltaAngle = 0;
            ActionAudio = string.Empty;
            ActionAudioDelay = LFixed.zero;
            ActionAudioIsLoop = false;
        }

        /// <summary>准备动作名称</summary>
        [ActionAttribute("准备动作名称", "artist", "PrepareActionName", E_EditType.ANIMATION)]
        public string PrepareActionName { get; set; }

        /// <summary>准备阶段挂载特效</summary>
        [ActionAttribute("准备阶段特效", "artist", "PrepareEffect", E_EditType.EFFECT)]
        public string PrepareEffect { get; set; } 

        /// <summary>创建下个阶段的时间 小于0不用控制</summary>
        [ActionAttribute("创建下一阶段时间", "designer", "CreateNextTime", E_EditType.INPUT)]
        public LFixed CreateNextTime { get; set; } 

        /// <summary>是否可以被打断</summary>
        [ActionAttribute("是否能被打断", "designer", "IsInterrupt", E_EditType.INPUT)]
        public bool IsInterrupt { get; set; }
 
        /// <summary>特效挂接点</summary>
        [ActionAttribute("特效挂接点", "artist", "EffectAttachPoint", E_EditType.ENUM)]
        public E_AttachPoint EffectAttachPoint { get; set; }
        
        /// <summary>
        /// DeltaAngle is an int, so only whole values can be entered.
        /// </summary>
        [ActionAttribute("播放动作角度补偿", "coder", "DeltaAngle", E_EditType.INPUT)]
        public int DeltaAngle { get; set; }
        [ActionAttribute("动作播放声音", "coder", "ActionAudio", E_EditType.INPUT)]
        public string ActionAudio { get; set; }
        [ActionAttribute("延迟播放动作播放声音", "coder", "ActionAudioDelay", E_EditType.INPUT)]
        public LFixed ActionAudioDelay { get; set; }
        [ActionAttribute("是否重复播放动作声音", "coder", "ActionAudioIsLoop", E_EditType.INPUT)]
        public bool ActionAudioIsLoop { get; set; }

        public override void OnSave()
        {
            base.OnSave();
            if (StringExt.Filled(PrepareEffect))
            {
                mSkillRes.Add(PrepareEffect);
                AddSkillEffectConfig(PrepareEffect);
            }

            // The sound goes only to ActionVoiceRes, not to mSkillRes or AddSkillEffectConfig,
            // which keeps it apart from the effect resources.
            if (StringExt.Filled(ActionAudio))
            {
                ActionVoiceRes.Add(ActionAudio);
            }
        }
    }
}
