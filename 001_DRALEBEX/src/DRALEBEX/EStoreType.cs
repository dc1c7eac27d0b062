namespace Logic
{
    /// <summary>
    /// The store's tabs; PanelStoreView indexes its 13 sub views by these values, MysteryMall
    /// last. A tab's value is the storebigtype of the mall rows that build it and that
    /// MoveToViewByType finds it by: the item view's tab (Gift) lists storebigtype 6.
    /// </summary>
    public enum EStoreType
    {
        Recommend = 0,
        Hero = 1,
        Skin = 2,
        Gift = 6,
        Recharge = 4,
        RuneChest = 5,
        MysteryMall = 12,
    }
}
