namespace DRALEBEX
{
    /// <summary>
    /// 被动事件类型，与CommonAcceptEventActionInfo的说明一致（1..27）
    /// </summary>
    public enum KOC_COMMON_ACCEPT_EVENT_TYPE
    {
        CAET_GET_HURT = 1,
        CAET_KILL_HERO = 2,
        CAET_HP_NOT_ENOUGH = 3,
        CAET_EXIT_HIDE = 4,
        CAET_CRITICLE = 5,
        CAET_ENTER_SNIPE = 6,
        CAET_EXPLOSION = 7,
        CAET_CLOSE_SNIPE = 8,
        CAET_DIE = 9,
        CAET_RELOAD_FINISH = 10,
        CAET_BULLET_HURT = 11,
        CAET_GET_HERO_HELP = 12,
        CAET_REBORN = 13,
        CAET_DEFENSE_DAMAGE = 14,
        CAET_GET_HURTS_UP = 15,
        CAET_OVER_OVERLY = 16,
        CAET_BULLET_SLACK = 17,
        CAET_HURT = 18,
        CAET_DEMAGE = 19,
        CAET_PUGONG_OVER = 20,
        CAET_CHANGE_SKILL = 21,
        CAET_OTHER_HERO_DEAD = 22,
        CAET_OTHER_HERO_GET_HURT = 23,
        CAET_NIRI_EXUN = 24,
        CAET_NIRI_PUGONG_OVER = 25,
        CAET_COMMON_DISPATCH_TYPE = 26,
        CAET_ENTER_HIDING = 27,
    }
}
