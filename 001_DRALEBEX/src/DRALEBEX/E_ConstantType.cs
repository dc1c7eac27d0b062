namespace DRALEBEX
{
    /// <summary>
    /// Used by PanelCompetitiveView: ids of rows of the X_ConstantValue table.
    /// </summary>
    public static class E_ConstantType
    {
        public const int E_ConstantShowRankTopX = 137;
    }
}
