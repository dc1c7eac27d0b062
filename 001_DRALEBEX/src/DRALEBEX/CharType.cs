namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpDrag.
    /// </summary>
    public enum CharType
    {
        DESTGROUND = 0,
    }
}
