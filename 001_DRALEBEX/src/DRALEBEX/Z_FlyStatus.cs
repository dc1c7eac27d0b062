namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpDead.
    /// </summary>
    public static class Z_FlyStatus
    {
        public const int DEADLY = 0;
        public const int DEADLY2 = 1;
    }
}
