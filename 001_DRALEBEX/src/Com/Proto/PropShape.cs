namespace Com.Proto
{
    /// <summary>
    /// Mask shapes of an icon.
    /// </summary>
    public enum PropShape
    {
        Circle = 0,
        Square = 1,
    }
}
