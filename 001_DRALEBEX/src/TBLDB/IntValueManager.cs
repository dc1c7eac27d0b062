namespace TBLDB
{
    /// <summary>
    /// Named integer values shared by the battle units.
    /// </summary>
    public static class IntValueManager
    {
        public const int IV_1000 = 1000;
    }
}
