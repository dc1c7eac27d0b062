namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpCommonBullet.
    /// </summary>
    public enum E_EventTiming
    {
        BULLET_ENTER = 1,
        BULLETSTOP = 2,
        MISSHITTARGET = 3,
        PLAYER_ORDER = 4,
        BULLET_STOPDELAY = 5,
        HITWALL = 6,
        HITFRIEND = 7,
        BULLETCHECKREFLECT = 8,
        REACHTARGET = 9,
        BULLETMOVEEND = 10,
        SELFLANDMINEMEET = 11,
        HITFRIENDTARGET = 12,
        HITANY = 13,
        HITTARGETHERO = 14,
        HITENEMYONLY = 15,
        HITTARGET = 16,
        HITBLOCK = 17,
        HITEDGE = 18,
    }
}
