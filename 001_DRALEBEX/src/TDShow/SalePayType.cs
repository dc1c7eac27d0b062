namespace TDShow
{
    /// <summary>
    /// Money types a store row can be bought with (initialbuy_type[0]).
    /// </summary>
    public static class SalePayType
    {
        public const int Gold = 1;
        public const int Diamond = 2;
        public const int FreeGold = 4;
    }
}
