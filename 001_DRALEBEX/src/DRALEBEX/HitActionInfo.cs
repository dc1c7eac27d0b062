/*
 * Holds a hit reaction's effect and whether to play the hit action, and registers the effect on
 * save.
 */
namespace DRALEBEX {

    [System.Serializable]
    public class HitActionInfo : EditorInfo
    {
        public HitActionInfo()
        {
            mId = 4;
            HitEffect = string.Empty;
            IsPlayHitAction = false;
        }

        /// <summary>受击特效</summary>
        [ActionAttribute("受击特效", "artist", "HitEffect", E_EditType.EFFECT)]
        public string HitEffect { get; set; } 

        /// <summary>是否播发受击动作</summary>
        [ActionAttribute("是否播发受击动作", "designer", "IsPlayHitAction", E_EditType.INPUT)]
        public bool IsPlayHitAction { get; set; } 

        public override void OnSave()
        {
            base.OnSave();
            if (StringExt.Filled(HitEffect))
            {
                mSkillRes.Add(HitEffect);
                // AddSkillEffectConfig receives StringExt.BtweenSign(HitEffect, "/", ".") while
                // mSkillRes receives HitEffect unchanged, unlike the other classes.
                AddSkillEffectConfig(StringExt.BtweenSign(HitEffect, "/", "."));
            }
        }
    }
}
