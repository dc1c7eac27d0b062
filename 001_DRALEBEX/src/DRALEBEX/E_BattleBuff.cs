namespace DRALEBEX
{
    /// <summary>
    /// Buff ids (X_Buff) that the guide adds and removes by name. Stop holds a hero in place,
    /// the same buff the guide puts on the enemies it creates.
    /// </summary>
    public static class E_BattleBuff
    {
        public const int Stop = 9005;
    }
}
