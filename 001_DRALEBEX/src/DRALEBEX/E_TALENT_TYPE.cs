namespace DRALEBEX
{
    /// <summary>
    /// Used by KSpeedInfo: the talent type of the talent table (K_E_TalentType, from 1) that
    /// changes a hero's speed.
    /// </summary>
    public static class E_TALENT_TYPE
    {
        public const int E_TALENT_TYPE_HeroSpeedChange = K_E_TalentType.INCREASE_SPEED;
    }
}
