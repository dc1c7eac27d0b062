namespace DataConfig
{
    /// <summary>
    /// Top-level categories of the shop's goods: the storebigtype of their mall rows, as the store's
    /// tabs (Logic.EStoreType) number them.
    /// </summary>
    public enum ShopBigType
    {
        Hero = 3,
        Skin = 4,
        Gift = 5,
        Item = 6,
    }
}
