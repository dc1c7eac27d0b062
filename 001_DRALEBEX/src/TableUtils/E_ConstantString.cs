namespace TableUtils
{
    /// <summary>
    /// Ids of the constant table rows read through E_ConstantValue.GetIntValue.
    /// </summary>
    public static class E_ConstantString
    {
        public const int RUNE_MAX_LEVEL = 2;
    }
}
