namespace DRALEBEX
{
    /// <summary>
    /// Used by KVBossInfo.
    /// </summary>
    public enum BossInfoMode
    {
        Max = 0,
    }
}
