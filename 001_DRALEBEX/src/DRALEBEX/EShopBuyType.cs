namespace DRALEBEX
{
    /// <summary>
    /// X_Mall's initialbuy_type: a currency's item id (9000 gold, 9001 diamond), or ESBT_SPECIAL for
    /// an item that is only got in a special way and never bought.
    /// </summary>
    public enum EShopBuyType
    {
        ESBT_SPECIAL = 1,
    }
}
