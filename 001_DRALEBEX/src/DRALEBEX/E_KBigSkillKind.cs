namespace DRALEBEX
{
    /// <summary>
    /// Used by KBossDeadComponent.
    /// </summary>
    public enum E_KBigSkillKind
    {
        BOSS_RESURGENCE_EFFECT = 0,
    }
}
