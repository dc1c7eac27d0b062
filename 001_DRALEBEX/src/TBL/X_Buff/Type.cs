namespace TBL.X_Buff
{
    /// <summary>
    /// Buff types of the buff table (buff_type) that the battle code names, by their id.
    /// </summary>
    public static class Type
    {
        public const int _106_Bind_Displacement = 106;
    }
}
