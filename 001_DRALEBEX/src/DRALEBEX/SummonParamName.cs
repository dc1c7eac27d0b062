namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpTimeoutRemoveSummon.
    /// </summary>
    public static class SummonParamName
    {
        public const int SummonState = 0;
        public const int UltState = 1;
    }
}
