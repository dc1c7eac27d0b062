namespace DRALEBEX
{
    /// <summary>
    /// Mall goods ids (X_Mall id) that the client looks up by name.
    /// </summary>
    public enum GoodsTypeEnum
    {
        MALL_GOODS_TYPE_RUNE_CHEST = 1,
    }
}
