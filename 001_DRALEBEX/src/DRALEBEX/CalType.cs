namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpCommonCaluculateHit.
    /// </summary>
    public enum CalType
    {
        _1 = 0,
        _2 = 1,
        _3 = 2,
        _4 = 3,
    }
}
