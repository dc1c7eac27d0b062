namespace Logic
{
    /// <summary>
    /// The store's tabs; PanelStoreView indexes its 13 sub views by these values, MysteryMall
    /// last. A tab's value is the storebigtype of the mall rows that build it and that
    /// MoveToViewByType finds it by, as the store's readers number them: the skin tab is 4
    /// (BuyItemLogic), the gift, item and chest views list 5, 6 and 9 (PanelBuyItemView's
    /// BuyItemType), and GetTextById names 3 the hero tab and 4 the skin tab.
    /// </summary>
    public enum EStoreType
    {
        Recommend = 0,
        Hero = 3,
        Skin = 4,
        Gift = 6,
        Recharge = 5,
        RuneChest = 9,
        MysteryMall = 12,
    }
}
