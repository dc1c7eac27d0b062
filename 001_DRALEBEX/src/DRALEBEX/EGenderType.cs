namespace DRALEBEX
{
    /// <summary>
    /// A role's gender as PanelCreateRoleView sends it: 1 male, 2 female.
    /// </summary>
    public enum EGenderType
    {
        MALE = 1,
    }
}
