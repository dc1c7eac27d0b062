namespace DataTable
{
    /// <summary>
    /// Values of the mall table's columns; X_Mail_Tag is the tagging shown on a good.
    /// </summary>
    public static class Mall_Data
    {
        public enum X_Mail_Tag
        {
            NONE = 0,
            NEW = 1,
            HOT = 2,
        }
    }
}
