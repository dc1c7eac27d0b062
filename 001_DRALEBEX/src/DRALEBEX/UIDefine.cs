namespace DRALEBEX
{
    /// <summary>
    /// What a finished scene load shows, by DataGlobal.CurSceneName (the ECurSceneType values):
    /// the account screen, the login screen, the hall (the main screen), a battle, or a result.
    /// </summary>
    public static class UIDefine
    {
        public const int SCENE_NAME_ACCOUNT = ECurSceneType.ACCOUNT_SCENE;
        public const int SCENE_NAME_MAIN = ECurSceneType.LOGINT_SCENE;
        public const int SCENE_NAME_HALL = ECurSceneType.MAIN_SCENE;
        public const int SCENE_NAME_BATTLE = ECurSceneType.BATTLE;
        public const int SCENE_NAME_ENDTEAM = ECurSceneType.BATTLE_OVER;
        public const int SCENE_NAME_NONTEAM = ECurSceneType.BATTLE_OVER + 1;
    }
}
