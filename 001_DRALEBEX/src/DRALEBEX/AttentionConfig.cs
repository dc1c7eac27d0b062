namespace DRALEBEX
{
    /// <summary>
    /// Why a mode is closed (StateEnum.CheckResult.reasonType): 1 the player's level is too low
    /// (text 63092), 2 too few permanent heroes (text 63093).
    /// </summary>
    public enum AttentionConfig
    {
        NEED_LEVEL = 1,
        NEED_NUMBER,
    }
}
