namespace PBMsg
{
    /// <summary>
    /// Battle game modes as the result screen tells them apart.
    /// </summary>
    public enum LGameMode
    {
        Normal = 0,
        ThreeRoadTowerDefence = 5,
    }
}
