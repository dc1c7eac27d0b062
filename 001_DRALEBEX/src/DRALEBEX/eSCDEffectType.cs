namespace PBMessage
{
    /// <summary>
    /// Buff effect types named by the server's effect list, beyond those of E_BuffType.
    /// SpecialReduce buffs add their value to the damage reduction of the skills they affect.
    /// </summary>
    public enum eSCDEffectType
    {
        SpecialReduce = 98,
    }
}
