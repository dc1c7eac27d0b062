namespace Com.Proto
{
    /// <summary>
    /// The honours a player can earn in a battle result.
    /// </summary>
    public enum BattleResultType
    {
        MVP = 1,
        Kill = 2,
        DamageValue = 3,
        HealingValue = 4,
        ReceiveDamage = 5,
        Death = 6,
    }
}
