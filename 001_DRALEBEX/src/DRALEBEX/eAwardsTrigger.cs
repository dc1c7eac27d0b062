namespace DRALEBEX
{
    /// <summary>
    /// Reasons of a ClientGameFinalReport.RewardItem (proto.EGameRewardReason values) that the personal
    /// result screen sums: the personal bonus (9, the value EGameRewardReason leaves unnamed) and the
    /// skin's silver bonus (E_GAME_REWARD_SKIN_ADDITION).
    /// </summary>
    public enum eAwardsTrigger
    {
        PERSON = 9,
        SKIN_SILVER_BONUS = proto.EGameRewardReason.E_GAME_REWARD_SKIN_ADDITION,
    }
}
