namespace DRALEBEX
{
    /// <summary>
    /// Used by KActionRoot.
    /// </summary>
    public enum OperationDef
    {
        OT_ADD_BUFF = 0,
    }
}
