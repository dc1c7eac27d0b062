namespace DRALEBEX
{
    /// <summary>
    /// DataManager.CurNetType, sent to the match server in the heart beat's network_info.
    /// </summary>
    public enum NetStateType
    {
        NoNet = 0,
        ThreeGNet,
        WifiNet,
    }
}
