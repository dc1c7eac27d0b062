namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpCheckNumberInRange, KOpCheckSkillCDState, KOpCheckValue.
    /// </summary>
    public enum EEntityType
    {
        BULLET = 0,
        PARABOLIC = 1,
        SIMPLE_BULLET = 2,
        ACT_BULLET = 3,
        SKILL = 4,
    }
}
