namespace Logic
{
    /// <summary>
    /// The store's tabs; PanelStoreView indexes its sub views by these values, MysteryMall last.
    /// </summary>
    public enum EStoreType
    {
        Recommend = 0,
        Hero = 1,
        Skin = 2,
        Gift = 3,
        Recharge = 4,
        RuneChest = 5,
        MysteryMall = 6,
    }
}
