namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpDrag, KOpDrogozAssailableBullet, KOpDrogozAttackBullet ....
    /// </summary>
    public enum ActionParamTypeID
    {
        POSITION_1 = 0,
        POSITION_2 = 1,
        RESULT_POS = 2,
        INT_NUM_2 = 3,
        FLOT_3 = 4,
        ENTITY_4 = 5,
        POSITION_7 = 6,
        TARGET_12 = 7,
    }
}
