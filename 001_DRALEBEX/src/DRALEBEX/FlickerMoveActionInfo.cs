/*
 * Describes a blink move: a vanish effect, an appear effect, the blink distance or the range field
 * to take it from, and the time between disappearing and reappearing. OnSave registers the two
 * effects, each only when filled, and OnRead is overridden with an empty body.
 */
namespace DRALEBEX {

    [System.Serializable]
    public class FlickerMoveActionInfo : EditorInfo
    {
        public FlickerMoveActionInfo()
        {
            // Sets mId to 12, with a distance of Fix.ToFix(4), a gap of LFixed.half and a
            // DistanceGetValue of E_Skill_Range.NONE.
            mId = 12;
            VanishEffect = string.Empty;
            AppearEffect = string.Empty;
            Distance = Fix.ToFix(4);
            DisappearedTime = LFixed.half;
            DistanceGetValue = E_Skill_Range.NONE;
        }

        /// <summary>闪现消失阶段挂载特效</summary>
        [ActionAttribute("闪现消失阶段挂载特效", "artist", "VanishEffect", E_EditType.EFFECT)]
        public string VanishEffect { get; set; }

        /// <summary>闪现出现阶段挂载特效</summary>
        [ActionAttribute("闪现出现阶段挂载特效", "artist", "AppearEffect", E_EditType.EFFECT)]
        public string AppearEffect { get; set; }

        /// <summary>闪现距离</summary>
        [ActionAttribute("闪现距离", "designer", "Distance", E_EditType.INPUT)]
        public LFixed Distance { get; set; }

        /// <summary>闪现距离取值字段</summary>
        [ActionAttribute("闪现距离取值字段", "designer", "DistanceGetValue", E_EditType.ENUM)]
        public E_Skill_Range DistanceGetValue { get; set; }

        /// <summary>闪现消失持续时间</summary>
        [ActionAttribute("从消失到出现的时间", "designer", "DisappearedTime", E_EditType.INPUT)]
        public LFixed DisappearedTime { get; set; }

        public override void OnSave()
        {
            base.OnSave();
            if (StringExt.Filled(VanishEffect))
            {
                mSkillRes.Add(VanishEffect);
                AddSkillEffectConfig(VanishEffect);
            }

            if (StringExt.Filled(AppearEffect))
            {
                mSkillRes.Add(AppearEffect);
                AddSkillEffectConfig(AppearEffect);
            }
        }

        /// <summary>
        /// Because this override is empty and does not call base.OnRead, this class skips whatever
        /// the base class does on read.
        /// </summary>
        public override void OnRead()
        {
        }
    }
}
