namespace DRALEBEX
{
    /// <summary>
    /// Used by HeroUiInfo.
    /// </summary>
    public enum KBuffType
    {
        NOT_LOCKED = 0,
    }
}
