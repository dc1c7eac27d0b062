namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpModelEffect, KOpModifyArmor, KOpMomentBullet ....
    /// </summary>
    public enum EventWhen
    {
        BUFF_FINISH = 1,
        AFTER_SETBUFF = 2,
        TIMING_0 = 3,
        ON_SIGN_BUFF_ADD = 4,
        ON_SIGN_BUFF_REMOVE = 5,
        ON_SIGN_BUFF_COMPLETE = 6,
        UPDATE_MP = 7,
        BEFORE_RESET = 8,
        READY_MOVE = 9,
        ON_MOVE_ONE_END = 10,
        ON_MOVE_END = 11,
    }
}
