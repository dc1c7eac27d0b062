namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpCommonAcceptEvent.
    /// </summary>
    public enum KOC_COMMON_ACCEPT_EVENT_TYPE
    {
        CAET_GET_HURT = 0,
        CAET_KILL_HERO = 1,
        CAET_HP_NOT_ENOUGH = 2,
        CAET_EXIT_HIDE = 3,
        CAET_CRITICLE = 4,
        CAET_ENTER_SNIPE = 5,
        CAET_EXPLOSION = 6,
        CAET_CLOSE_SNIPE = 7,
        CAET_DIE = 8,
        CAET_RELOAD_FINISH = 9,
        CAET_BULLET_HURT = 10,
        CAET_GET_HERO_HELP = 11,
        CAET_REBORN = 12,
        CAET_DEFENSE_DAMAGE = 13,
        CAET_GET_HURTS_UP = 14,
        CAET_OVER_OVERLY = 15,
        CAET_BULLET_SLACK = 16,
        CAET_HURT = 17,
        CAET_DEMAGE = 18,
        CAET_PUGONG_OVER = 19,
        CAET_CHANGE_SKILL = 20,
        CAET_OTHER_HERO_DEAD = 21,
        CAET_OTHER_HERO_GET_HURT = 22,
        CAET_NIRI_EXUN = 23,
        CAET_NIRI_PUGONG_OVER = 24,
        CAET_COMMON_DISPATCH_TYPE = 25,
        CAET_ENTER_HIDING = 26,
    }
}
