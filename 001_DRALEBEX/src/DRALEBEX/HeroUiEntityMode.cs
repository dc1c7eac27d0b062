namespace DRALEBEX
{
    /// <summary>
    /// Used by HeroUiInfo.
    /// </summary>
    public static class HeroUiEntityMode
    {
        public const int Max = 0;
    }
}
