namespace DRALEBEX
{
    /// <summary>
    /// Used by KConfigData.
    /// </summary>
    public enum E_CardEffect
    {
        SteadInControllerBuff = 0,
    }
}
