namespace Logic
{
    /// <summary>
    /// Which layout the top bar (PanelTopView) shows.
    /// </summary>
    public enum ETopType
    {
        Normal = 0,
        Shop = 1,
    }
}
