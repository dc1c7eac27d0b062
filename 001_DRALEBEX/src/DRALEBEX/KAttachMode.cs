namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpAttackStart.
    /// </summary>
    public enum KAttachMode
    {
        Hold = 0,
        JustRotation = 1,
    }
}
