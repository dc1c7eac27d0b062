namespace DRALEBEX
{
    /// <summary>
    /// Used by KDisplayComponent.
    /// </summary>
    public enum ModelEvent
    {
        ePlayEffectAnim = 0,
        ePlayFlashbangEffect = 1,
        eTransCtrl = 2,
    }
}
