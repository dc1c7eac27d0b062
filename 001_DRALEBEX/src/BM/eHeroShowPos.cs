namespace BM
{
    /// <summary>
    /// Where a hero model is shown.
    /// </summary>
    public enum eHeroShowPos
    {
        NORMAL = 0,
        SELECT_NEW_HERO = 1,
    }
}
