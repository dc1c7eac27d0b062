namespace TDShow
{
    /// <summary>
    /// The hero and skin store rows: their storebigtype (BUY_TYPE, the tabs' Logic.EStoreType) and
    /// their itemtype (STORE_TYPE, as BuyItemLogic reads it).
    /// </summary>
    public static class STORE_HERO_NATURAL
    {
        public const int BUY_TYPE_HERO = 3;
        public const int BUY_TYPE_SKIN = 4;
        public const int STORE_TYPE_HERO = 1;
        public const int STORE_TYPE_SKIN = 2;
    }
}
