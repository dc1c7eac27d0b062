namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpBuff.
    /// </summary>
    public static class KLockMode
    {
        public const int LockFollow = 0;
    }
}
