namespace DRALEBEX
{
    /// <summary>
    /// Used by DRALEBEXSkill64001, DRALEBEXSkill64208, DRALEBEXSkill64301 ....
    /// </summary>
    public static class E_BTN_STATE
    {
        public const int BTN_POINT_DOWN = 0;
        public const int CONTIUE_SHOOT_R = 1;
        public const int BTN_POINT_UP = 2;
        public const int WHEEL_ON = 3;
    }
}
