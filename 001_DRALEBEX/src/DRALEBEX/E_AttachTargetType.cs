namespace DRALEBEX
{
    /// <summary>
    /// Used by KBossDeadComponent.
    /// </summary>
    public enum E_AttachTargetType
    {
        EntityModel = 0,
    }
}
