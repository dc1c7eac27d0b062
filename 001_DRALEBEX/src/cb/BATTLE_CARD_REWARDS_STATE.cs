namespace cb
{
    /// <summary>
    /// PbChallenge.get_rewards_state: 2 when the reward can be claimed (3 once it is received), as
    /// ChallengesPageView shows it.
    /// </summary>
    public enum BATTLE_CARD_REWARDS_STATE
    {
        CAN_REWARDS = 2,
    }
}
