namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpBuff: the talent type of the talent table (K_E_TalentType, from 1) that raises
    /// normal attack damage.
    /// </summary>
    public static class TDConstantData
    {
        public const int NORMAL_ATK_ADD_TALENT_ID = K_E_TalentType.INCREASE_NORMAL_ATK;
    }
}
