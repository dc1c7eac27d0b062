namespace DRALEBEX
{
    /// <summary>
    /// Where ModeShowController shows a hero model.
    /// </summary>
    public static class GameConst4Show
    {
        /// <summary>
        /// ShowHeroParam.showPos: 0 the main screen, 1 the hero select screen, 2 the hero info
        /// screens (skins, details).
        /// </summary>
        public enum ShowHeroPos : uint
        {
            Offset_Main = 0,
            Offset_SelectHeroView,
            Offset_HeroInfo,
        }
    }
}
