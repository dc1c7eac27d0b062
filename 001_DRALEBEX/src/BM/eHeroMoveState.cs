namespace BM
{
    /// <summary>
    /// The first action a shown hero model plays.
    /// </summary>
    public enum eHeroMoveState
    {
        IDLE = 0,
        SHOW = 1,
    }
}
