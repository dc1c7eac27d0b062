/*
 * Holds the editor-set settings for a fly action: take-off, flight and landing animation names, a
 * flight effect with its attach point, a duration, and card effect IDs. The constructor fills
 * defaults. OnSave runs base.OnSave, registers the flight effect, and then rebuilds
 * DurationEffectIDList from the DurationEffect text, so the ID list reflects DurationEffect only
 * as of the last save.
 */
namespace DRALEBEX.EVIE
{
    [System.Serializable]
    public class FlyActionInfo : EditorInfo
    {
        public FlyActionInfo()
        {
            // Sets mId to 17. DurationEffect is the one property not given a default here, so it
            // stays null until something sets it.
            mId = 17;
            FlyActionName = string.Empty;
            StartFlyActionName = string.Empty;
            EndFlyActionName = string.Empty;
            FlyingEffect = string.Empty;
            FlyingAttachPoint = E_AttachPoint.BODY_3;
            Duration = LFixed.zero;
            DurationEffectIDList = new System.Collections.Generic.List<int>();
        }

        /// <summary>起飞动作名称</summary>
        [ActionAttribute("起飞动作", "artist", "StartFlyActionName", E_EditType.ANIMATION)]
        public string StartFlyActionName { get; set; }

        /// <summary>飞行动作名称</summary>
        [ActionAttribute("飞行动作", "artist", "FlyActionName", E_EditType.ANIMATION)]
        public string FlyActionName { get; set; }

        /// <summary>结束动作名称</summary>
        [ActionAttribute("结束动作", "artist", "EndFlyActionName", E_EditType.ANIMATION)]
        public string EndFlyActionName { get; set; }

        /// <summary>飞行特效</summary>
        [ActionAttribute("起飞后持续段挂载特效", "artist", "FlyingEffect", E_EditType.EFFECT)]
        public string FlyingEffect { get; set; }

        /// <summary>飞行阶段挂载点</summary>
        [ActionAttribute("飞行阶段挂载点", "artist", "FlyingAttachPoint", E_EditType.ENUM)]
        public E_AttachPoint FlyingAttachPoint { get; set; }

        /// <summary>飞行持续时间</summary>
        [ActionAttribute("起飞后持续时间", "designer", "Duration", E_EditType.INPUT)]
        public LFixed Duration { get; set; }

        /// <summary>持续时间卡牌效果</summary>
        [ActionAttribute("起飞后持续时间卡牌效果ID集合", "designer", "DurationEffect", E_EditType.INPUT)]
        public string DurationEffect { get; set; }
        /// <summary>持续时间卡牌可触发ID集合</summary>
        public System.Collections.Generic.List<int> DurationEffectIDList { get; set; }

        public override void OnSave()
        {
            base.OnSave();
            // The flight effect name is added to mSkillRes and passed to AddSkillEffectConfig only
            // when StringExt.Filled accepts it. The three animation names are never registered
            // here.
            if (StringExt.Filled(FlyingEffect))
            {
                mSkillRes.Add(FlyingEffect);
                AddSkillEffectConfig(FlyingEffect);
            }

            // DurationEffectIDList is derived state: direct edits to it are overwritten by the
            // next save, so change DurationEffect instead.
            if (StringExt.Filled(DurationEffect))
            {
                // The whole list is replaced, not appended to, so repeated saves do not build up
                // duplicates. When DurationEffect is empty, the list is emptied.
                DurationEffectIDList = StringExt.SplitToIntList(DurationEffect);
            }
            else
            {
                DurationEffectIDList = new System.Collections.Generic.List<int>();
            }
        }
    }
}
