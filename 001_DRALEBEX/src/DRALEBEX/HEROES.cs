namespace DRALEBEX
{
    /// <summary>
    /// Used by HeroUiInfo.
    /// </summary>
    public enum HEROES
    {
        HERO_SERIS = 0,
    }
}
