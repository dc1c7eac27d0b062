namespace DataConfig
{
    /// <summary>
    /// Top-level categories of the shop's goods.
    /// </summary>
    public enum ShopBigType
    {
        Hero = 1,
        Skin = 2,
        Gift = 3,
        Item = 4,
    }
}
