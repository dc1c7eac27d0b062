namespace DRALEBEX
{
    /// <summary>
    /// Used by GameConfig and ReconnectLogic: ids of rows of the X_ConstantValue table that E_ConstantValue does not name.
    /// </summary>
    public enum E_Constant
    {
        LIAN_SHA_TIME = 4,
        MinHpChangeValue = 5,
        MaxHpChangeValue = 6,
        MATCHING_MAX_CD = 7,
        MaxBattleNumberTextFont = 8,
        MinBattleNumberTextFont = 9,
        AutoBeginTime = 11,
        BATTLE_CD = 12,
        CHAT_MAX_COUNT_FOR_CD = 13,
        CHAT_RESET_MAX_COUNT_BASE_DELTA_TIME = 14,
        CHAT_RESET_MAX_COUNT_DELTA_TIME = 15,
        GAME_STATUS_BEFORE_PICK_TIME = 16,
    }
}
