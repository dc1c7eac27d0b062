using proto;

namespace DRALEBEX
{
    /// <summary>
    /// The state a player leaves a battle for, handed to GlobalFunction.GotoMainScene: the main
    /// screen opens in it once loaded (by the EUserAction of the same value).
    /// </summary>
    public enum EGameStateType
    {
        GameMainState = (int)EUserAction.E_USER_ACTION_MAIN_PANEL,
        GameLobbyState = (int)EUserAction.E_USER_ACTION_MAIN_PANEL,
        GameSelectHeroState = (int)EUserAction.E_USER_ACTION_PREPARE,
    }
}
