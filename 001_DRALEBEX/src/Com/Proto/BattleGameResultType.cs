namespace Com.Proto
{
    /// <summary>
    /// A player's game result in the battle result rank data (Game_Result).
    /// </summary>
    public enum BattleGameResultType
    {
        Lose = 0,
        Win = 1,
    }
}
