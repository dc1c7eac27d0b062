namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpCalculateHurtValue, KOpVertigoByDistance.
    /// </summary>
    public static class HurtFomula
    {
        public const int F_1 = 0;
        public const int F_2 = 1;
    }
}
