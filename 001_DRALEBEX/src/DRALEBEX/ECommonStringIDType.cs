namespace DRALEBEX
{
    /// <summary>
    /// Text ids of the mode screens' fixed notes.
    /// </summary>
    public enum ECommonStringIDType
    {
        ECST_TAKING_PART_GAME = 1,
        ECST_UI_HALL_TIMEOUT = 2,
    }
}
