namespace DataConfig
{
    /// <summary>
    /// Top-level kinds of an item (X_Item.features_type).
    /// </summary>
    public enum ItemBigType
    {
        Normal = 0,
        Gift = 1,
    }
}
