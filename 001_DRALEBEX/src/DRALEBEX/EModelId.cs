namespace Logic
{
    /// <summary>
    /// Ids of the models that a panel's parameters are handed to.
    /// </summary>
    public enum EModelId
    {
        PanelTopViewParam = 1,
    }
}
