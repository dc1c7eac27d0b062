namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpAttachEffect.
    /// </summary>
    public enum E_AttachPointReferType
    {
        InEntity = 0,
        Hold = 1,
        Tracing = 2,
    }
}
