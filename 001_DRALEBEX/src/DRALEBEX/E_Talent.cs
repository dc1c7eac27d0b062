namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpBuff.
    /// </summary>
    public enum E_Talent
    {
        /// <summary>
        /// Values run 0..14 without gaps. Add new talents at the end so existing numbers keep their
        /// meaning.
        /// </summary>
        ReduceCtrlTime = 0,
        AddBuffDuringAndValue = 1,
        AddCostumeIDBuffValue = 2,
        AddCureInRatio = 3,
        BoDamageDecreaseRatioBySkill = 4,
        BoDamageDecreaseRatioByNormalAttact = 5,
        AtkAddInSkill = 6,
        ADDATKINNORMALWHENSKILKHP = 7,
        AbReviceToShieldByHeroAndBuffType = 8,
        PlusBeCuredRatio = 9,
        PlusSuckBloodByNormalAttactProperty = 10,
        PlusSuckBloodByBuffID = 11,
        AddOverLyingCount = 12,
        KO_TALENT_ATTENT_GHOST = 13,
        KO_TALENT_ATTENT_SHADOW = 14,
    }
}
