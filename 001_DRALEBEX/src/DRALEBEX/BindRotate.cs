namespace DRALEBEX
{
    /// <summary>
    /// Used by KPowerPointDeadComponent.
    /// </summary>
    public enum BindRotate
    {
        BindOrg = 0,
    }
}
