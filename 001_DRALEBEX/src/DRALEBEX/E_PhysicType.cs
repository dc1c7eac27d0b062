namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpCommonBullet.
    /// </summary>
    public enum E_PhysicType
    {
        HERO = 0,
        BOSS = 1,
        WALL = 2,
        SKILL_ENTITY = 3,
    }
}
