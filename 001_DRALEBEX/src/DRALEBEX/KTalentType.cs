namespace DRALEBEX
{
    /// <summary>
    /// Used by HeroUiInfo.
    /// </summary>
    public static class KTalentType
    {
        public const int RECOVER_RATIO = 0;
    }
}
