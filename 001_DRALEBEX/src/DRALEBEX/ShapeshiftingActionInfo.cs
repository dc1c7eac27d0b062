
/*
 * Stores a shapeshift stage: an animation, an effect with its attach point, a duration, a spread
 * duration, whether to hide the model, and blue and red range effects with a maximum size. OnSave
 * runs base.OnSave, then registers Effect, BlueRangeEffect and RedRangeEffect in that order. Each
 * goes to mSkillRes and AddSkillEffectConfig only when StringExt.Filled accepts it.
 */
namespace DRALEBEX
{
    [System.Serializable]
    public class ShapeshiftingActionInfo : EditorInfo
    {
        public ShapeshiftingActionInfo()
        {
            // Sets mId to 10, RangeEffectMaxSzie to LFixed.one and IsHideModel to true.
            // EffectAttachPoint and DiffusionDuration are not assigned here, so they keep their
            // type's default value.
            mId = 10;
            ActionName = string.Empty;
            Effect = string.Empty;
            Duration = LFixed.zero;
            RangeEffectMaxSzie = LFixed.one;
            IsHideModel = true;
            BlueRangeEffect = string.Empty;
            RedRangeEffect = string.Empty;
        }

        /// <summary>动作名称</summary>
        [ActionAttribute("变身动作名称", "artist", "ActionName", E_EditType.ANIMATION)]
        public string ActionName { get; set; }

        /// <summary>技能效果使用预制体名称</summary>
        [ActionAttribute("变身阶段挂载特效", "artist", "Effect", E_EditType.EFFECT)]
        public string Effect { get; set; }

        /// <summary>变身阶段挂载位置</summary>
        [ActionAttribute("变身阶段挂载位置", "artist", "EffectAttachPoint", E_EditType.ENUM)]
        public E_AttachPoint EffectAttachPoint { get; set; }

        /// <summary>变身时长时间</summary>
        [ActionAttribute("变身时长单位秒", "designer", "Duration", E_EditType.INPUT)]
        public LFixed Duration { get; set; }

        /// <summary>扩散持续时间</summary>
        [ActionAttribute("扩散时长", "designer", "DiffusionDuration", E_EditType.INPUT)]
        public LFixed DiffusionDuration { get; set; }

        /// <summary>是否需要隐藏模型</summary>
        [ActionAttribute("是否能需要隐藏角色模型", "designer", "IsHideModel", E_EditType.INPUT)]
        public bool IsHideModel { get; set; }
        
        /// <summary>蓝色技能范围特效</summary>
        [ActionAttribute("技能蓝色范围特效", "designer", "BlueRangeEffect", E_EditType.EFFECT)]
        public string BlueRangeEffect { get; set; }

        /// <summary>红色技能范围特效</summary>
        [ActionAttribute("技能蓝色范围特效", "designer", "RedRangeEffect", E_EditType.EFFECT)]
        public string RedRangeEffect { get; set; }

        /// <summary>技能范围特效最大尺寸</summary>
        [ActionAttribute("技能范围特效最大尺寸", "designer", "RangeEffectMaxSzie", E_EditType.INPUT)]
        public LFixed RangeEffectMaxSzie { get; set; }

        public override void OnSave()
        {
            base.OnSave();
            // ActionName is an animation name and is not registered. Only the three effect strings
            // are.
            if (StringExt.Filled(Effect))
            {
                mSkillRes.Add(Effect);
                AddSkillEffectConfig(Effect);
            }

            // Both range effects are registered alongside Effect, so a shapeshift with all three
            // filled adds three names to mSkillRes.
            if (StringExt.Filled(BlueRangeEffect))
            {
                mSkillRes.Add(BlueRangeEffect);
                AddSkillEffectConfig(BlueRangeEffect);
            }

            if (StringExt.Filled(RedRangeEffect))
            {
                mSkillRes.Add(RedRangeEffect);
                AddSkillEffectConfig(RedRangeEffect);
            }
        }
    }
}
