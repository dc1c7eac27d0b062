namespace TBLDB
{
    /// <summary>
    /// Modes of the mode table that add time at the occupy points. None of them is a mode of
    /// E_GAME_MODE, so they follow its last id.
    /// </summary>
    public enum GAME_MODE
    {
        MODE_OCCUPY = 15,
        MODE_CAMP = 16,
        MODE_THREE_STAGE = 17,
        MODE_SOLDIER_SOLO = 18,
        MODE_SOLDIER = 19,
    }
}
