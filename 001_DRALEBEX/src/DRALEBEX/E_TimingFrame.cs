namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpChangeSkill, KOpCheckHaveCard, KOpCheckHaveTalent ....
    /// </summary>
    public enum E_TimingFrame
    {
        FINISH_KERNAL_EVENT = 1,
        NODE3 = 2,
        ACTION_KERNAL_EVENT = 3,
        NODE4 = 4,
    }
}
