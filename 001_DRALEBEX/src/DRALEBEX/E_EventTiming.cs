namespace DRALEBEX
{
    /// <summary>
    /// 子弹的时机ID，与CommonBulletInfo的说明一致
    /// </summary>
    public enum E_EventTiming
    {
        BULLETMOVEEND = 1,
        HITFRIENDTARGET = 2,
        HITTARGET = 3,
        HITBLOCK = 4,
        HITEDGE = 5,
        REACHTARGET = 6,
        HITANY = 7,
        HITTARGETHERO = 8,
        PLAYER_ORDER = 9,
        BULLET_STOPDELAY = 10,
        MISSHITTARGET = 11,
        BULLET_ENTER = 12,
        /// <summary>
        /// These numbers must match the ids in the CommonBulletInfo notes, so existing values stay
        /// fixed; 13 has no name here.
        /// </summary>
        HITWALL = 14,
        HITFRIEND = 15,
        SELFLANDMINEMEET = 16,
        BULLETSTOP = 17,
        BULLETCHECKREFLECT = 18,
        HITENEMYONLY = 19,
    }
}
