namespace DRALEBEX
{
    /// <summary>
    /// Which log the client writes to; GameLogic picks the client's own.
    /// </summary>
    public enum DRALEBEXLoggerType
    {
        kP31Client,
    }
}
