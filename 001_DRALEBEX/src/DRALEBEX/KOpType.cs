namespace DRALEBEX
{
    /// <summary>
    /// Used by KSkillPowerInfo, KSkillPowerLogic.
    /// </summary>
    public enum KOpType
    {
        IncrMaxPower = 0,
        PowerBaseAddcastingsMore = 1,
        RecoveryspeedMore = 2,
        UpEnerySpeed = 3,
    }
}
