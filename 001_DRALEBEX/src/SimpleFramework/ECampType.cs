namespace SimpleFramework
{
    /// <summary>
    /// Camps that stand in for an attacker or defender id in the hit list; no entity id takes
    /// these values.
    /// </summary>
    public enum ECampType
    {
        PLAYER = -2,
        MONSTER = -3,
        MONSTER_OF_PLAYER = -4,
    }
}
