namespace DRALEBEX
{
    /// <summary>
    /// 参数ID，与CommonAcceptEventActionInfo的说明一致（11未列出，取空位）
    /// </summary>
    public enum KOC_COMMON_ACCEPT_EVENT_KEY
    {
        CA_CASTER = 1,
        CA_DEAD_MSG = 2,
        CA_PARAM = 3,
        CA_PARAM_2 = 4,
        CA_PARAM_3 = 5,
        CA_PARAM_4 = 6,
        CA_PARAM_5 = 7,
        CA_PARAM_6 = 8,
        CA_SKILL_ID1 = 9,
        CA_HERO_EVENT_MSG = 10,
        CA_HERO_DEAD_MSG = 11,
        CA_MODE_PARAM = 12,
    }
}
