namespace DRALEBEX
{
    /// <summary>
    /// A rune's attr_add_type: 1 a plain value, 2 a percent.
    /// </summary>
    public enum EServerRuneValueType
    {
        ERVT_PERCENT = 2,
    }
}
