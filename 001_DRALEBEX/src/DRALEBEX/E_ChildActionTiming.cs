namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpDrag, KOpDrogozAssailableBullet, KOpDrogozAttackBullet ....
    /// </summary>
    public enum E_ChildActionTiming
    {
        START_2 = 1,
        END2 = 2,
        OVER_3 = 3,
        START_1 = 4,
    }
}
