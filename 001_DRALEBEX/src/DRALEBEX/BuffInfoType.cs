namespace DRALEBEX
{
    /// <summary>
    /// The second number of a "[buffId,type]" token in a skill description: the buff's duration or
    /// its instant value.
    /// </summary>
    public enum BuffInfoType
    {
        EBT_INTERVAL_VALUE = 1,
        EBT_INSTANT_VALUE,
    }
}
