namespace DRALEBEX
{
    /// <summary>
    /// KSpeedInfo.FlyStatus：0在地面，1在空中
    /// </summary>
    public static class FlyStatus
    {
        public const int None = 0;
        /// <summary>
        /// BEGIN and ING share 1, so their values cannot be told apart.
        /// </summary>
        public const int BEGIN = 1;
        public const int ING = 1;
    }
}
