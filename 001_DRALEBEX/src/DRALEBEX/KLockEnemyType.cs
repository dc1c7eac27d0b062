namespace DRALEBEX
{
    /// <summary>
    /// Used by KBattleUnit.
    /// </summary>
    public enum KLockEnemyType
    {
        CLOSEST = 0,
    }
}
