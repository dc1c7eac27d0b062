namespace DRALEBEX
{
    /// <summary>
    /// Used by KSkillStatusInfo.
    /// </summary>
    public enum PowerLogicType
    {
        PLT_Hurt = 0,
        PLT_Hit = 1,
        PLT_Kill = 2,
        PLT_Time = 3,
        PLT_Reload = 4,
        PLT_Cure = 5,
    }
}
