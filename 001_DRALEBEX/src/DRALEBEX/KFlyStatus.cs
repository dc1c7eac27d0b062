namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpCommonDisplacement.
    /// </summary>
    public static class KFlyStatus
    {
        public const int TO_FLY = 0;
    }
}
