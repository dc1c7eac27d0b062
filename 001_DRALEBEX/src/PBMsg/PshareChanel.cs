namespace PBMsg
{
    /// <summary>
    /// What a share sends: a link or an image.
    /// </summary>
    public enum PshareChanel
    {
        LINK = 0,
        IMAGE = 1,
    }
}
