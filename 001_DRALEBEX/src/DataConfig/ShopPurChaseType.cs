namespace DataConfig
{
    /// <summary>
    /// How a shop good is paid for; 3 is real money (as in PanelBuyItemView).
    /// </summary>
    public enum ShopPurChaseType
    {
        BUY_GOLD = 1,
        BUY_DIAMOND = 2,
        BUY_CASH = 3,
    }
}
