namespace DRALEBEX
{
    /// <summary>
    /// Text ids of the tips that refuse buying a skin or hero the player already owns.
    /// </summary>
    public enum TipsHeadType
    {
        ITEM_HAS_OWNED = 1,
        CONFIG_SHOW_MESSAGE_HERO_GET = 2,
    }
}
