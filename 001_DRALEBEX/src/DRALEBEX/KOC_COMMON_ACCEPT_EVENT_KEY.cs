namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpCommonAcceptEvent.
    /// </summary>
    public enum KOC_COMMON_ACCEPT_EVENT_KEY
    {
        CA_CASTER = 0,
        CA_DEAD_MSG = 1,
        CA_PARAM = 2,
        CA_PARAM_2 = 3,
        CA_PARAM_3 = 4,
        CA_PARAM_4 = 5,
        CA_PARAM_5 = 6,
        CA_PARAM_6 = 7,
        CA_SKILL_ID1 = 8,
        CA_HERO_EVENT_MSG = 9,
        CA_HERO_DEAD_MSG = 10,
        CA_MODE_PARAM = 11,
    }
}
