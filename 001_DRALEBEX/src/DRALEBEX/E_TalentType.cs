namespace DRALEBEX
{
    /// <summary>
    /// Used by EditorInfo.
    /// </summary>
    public enum E_TalentType
    {
        ADD_BUFF = 0,
    }
}
