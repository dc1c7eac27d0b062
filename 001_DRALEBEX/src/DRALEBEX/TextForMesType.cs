namespace DRALEBEX
{
    /// <summary>
    /// Text ids of the notes that the battle screen flashes over the skill buttons
    /// (PanelEvents.SHOW_NOTE_IN_BATTLE).
    /// </summary>
    public static class TextForMesType
    {
        public const int MES_CD_TIME = 1;
        public const int MES_NO_TARGET = 2;
        public const int MES_KEEP_HOLD = 3;
    }
}
