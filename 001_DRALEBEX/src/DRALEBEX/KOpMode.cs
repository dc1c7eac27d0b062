namespace DRALEBEX
{
    /// <summary>
    /// Used by KSkillPowerLogic.
    /// </summary>
    public enum KOpMode
    {
        Percent = 0,
    }
}
