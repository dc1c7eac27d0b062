namespace DRALEBEX
{
    /// <summary>
    /// Used by KBuffData.
    /// </summary>
    public enum K_E_KernalActionTreeClassType
    {
        KT_Buff = 0,
    }
}
