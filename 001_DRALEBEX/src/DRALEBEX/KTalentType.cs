namespace DRALEBEX
{
    /// <summary>
    /// Used by HeroUiInfo: the talent type of the talent table (K_E_TalentType, from 1) that
    /// raises the cure a hero gets.
    /// </summary>
    public static class KTalentType
    {
        public const int RECOVER_RATIO = K_E_TalentType.INCREASE_CURE_EFFECT;
    }
}
