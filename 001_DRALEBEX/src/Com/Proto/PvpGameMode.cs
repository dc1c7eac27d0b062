namespace Com.Proto
{
    /// <summary>
    /// PvP game modes as the team result tells them apart.
    /// </summary>
    public enum PvpGameMode
    {
        Normal = 0,
        ThreeRoadDestroyTheTower = 5,
    }
}
