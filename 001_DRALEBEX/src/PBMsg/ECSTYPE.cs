namespace PBMsg
{
    /// <summary>
    /// Constant table ids of the game's unlock levels.
    /// </summary>
    public enum ECSTYPE
    {
        START_PVE = 3,
    }
}
