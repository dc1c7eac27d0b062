namespace PBMsg
{
    /// <summary>
    /// Scene kinds handed to GlobalFunction.GotoMainScene as the state before the main scene.
    /// </summary>
    public static class ProtoEnum
    {
        public static class SCENE_TYPE
        {
            public const int PVP_SCENE = 2;
        }
    }
}
