namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpCommonShield.
    /// </summary>
    public static class BuffFuncType
    {
        /// <summary>
        /// These reuse 0..3 with meanings separate from BuffFunType.
        /// </summary>
        public const int ShieldPercentageChange = 0;
        public const int FallDown = 1;
        public const int Pull = 2;
        public const int Groggy = 3;
    }
}
