namespace TableUtils
{
    /// <summary>
    /// Kinds of the tips panel, passed as OpenTopViewParam.PanelType.
    /// </summary>
    public enum PanelTipsType
    {
        NORMAL = 0,
        RUNEDKETEEN = 1,
    }
}
