namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpDeathCountBombMove.
    /// </summary>
    public static class KMessageID
    {
        public const int EntityClear = 0;
    }
}
