namespace DRALEBEX
{
    /// <summary>
    /// Used by KSpeedInfo.
    /// </summary>
    public static class E_TALENT_TYPE
    {
        public const int E_TALENT_TYPE_HeroSpeedChange = 0;
    }
}
