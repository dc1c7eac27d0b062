namespace DRALEBEX
{
    public static class EGameAudio
    {
        /// <summary>
        /// An audio ID, separate from the 0..3 categories in AudioType.
        /// </summary>
        public const int GENERAL_UI_LOGINBGMUSIC = 300054;
    }
}
