namespace Com.Proto
{
    /// <summary>
    /// How IconLoader picks a hero's icon.
    /// </summary>
    public enum PropIconLoadType
    {
        Icon = 0,
        IconAndSkinType = 1,
    }
}
