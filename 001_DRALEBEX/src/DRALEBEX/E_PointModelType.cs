namespace DRALEBEX
{
    /// <summary>
    /// Used by KBossDeadComponent.
    /// </summary>
    public enum E_PointModelType
    {
        Specified_effect = 0,
    }
}
