namespace DRALEBEX
{
    /// <summary>
    /// Used by DataPlayerInfo.
    /// </summary>
    public enum E_ArticleType
    {
        EAT_HERO_FRAG = 0,
        EAT_PHYSICAL_POWER = 1,
        EAT_PRECIOUS_KEY = 2,
        EAT_HIGH_KEY = 3,
        EAT_ESSENCE = 4,
    }
}
