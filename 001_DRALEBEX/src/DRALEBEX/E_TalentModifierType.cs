namespace DRALEBEX
{
    /// <summary>
    /// Used by KTalentList.
    /// </summary>
    public enum E_TalentModifierType
    {
        /// <summary>
        /// Values run 0..17 without gaps. Add new modifiers at the end so existing numbers keep
        /// their meaning.
        /// </summary>
        HP = 0,
        DecreaseCureEffect = 1,
        IncreaseHpWhenKill = 2,
        DPS = 3,
        CRITICLE_RATIO = 4,
        CRITICLE_MULTIPLE = 5,
        SkillPower_MAX = 6,
        SkillPower_MAX_Tower = 7,
        SkillCountDownLessReduce = 8,
        SkillEnergyRecover = 9,
        SkillDamageReduceRate = 10,
        SkillForbid = 11,
        AddBuffWhenKill = 12,
        Skill_SpreadRange = 13,
        Skill_SelectRadius = 14,
        AddContinueKillBuffValue = 15,
        IncreaseHpWhenJoinKill = 16,
        ReloadQuicklyRatio = 17,
    }
}
