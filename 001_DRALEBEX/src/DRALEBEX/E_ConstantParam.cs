namespace DRALEBEX
{
    /// <summary>
    /// Used by PanelFirstRechargeView: ids of rows of the X_ConstantValue table.
    /// </summary>
    public static class E_ConstantParam
    {
        public const int first_recharge_colon_reward_hero_ID = 138;
    }
}
