namespace PBMsg
{
    /// <summary>
    /// Scene kinds handed to GlobalFunction.GotoMainScene as the state before the main scene, which
    /// BattleToMainSceneLogic.ShowMainScene reads as an EUserAction: back from a PVP battle's result
    /// is the game-end entry, which reopens the view the match was started from.
    /// </summary>
    public static class ProtoEnum
    {
        public static class SCENE_TYPE
        {
            public const int PVP_SCENE = (int)proto.EUserAction.GameEndEnter;
        }
    }
}
