namespace DataCenter
{
    /// <summary>
    /// Rune (v3) values the rune screens compare with; RuneColor has the values of
    /// StateEnum.RuneColorType.
    /// </summary>
    public static class RuneV3Data
    {
        public enum RuneColor
        {
            Red = 1,
            Green = 2,
            Blue = 3,
        }
    }
}
