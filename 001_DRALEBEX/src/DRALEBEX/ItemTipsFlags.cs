namespace DRALEBEX
{
    /// <summary>
    /// Text ids of the currency names that a cost note names: the name ids of the gold, coupon and
    /// diamond items in X_Item.
    /// </summary>
    public enum ItemTipsFlags
    {
        GoldIconIndex = 912000,
        DiamondIconIndex = 912001,
        WishCeeCoin = 912002,
    }
}
