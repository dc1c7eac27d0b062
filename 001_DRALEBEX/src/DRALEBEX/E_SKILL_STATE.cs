namespace DRALEBEX
{
    /// <summary>
    /// Used by DRALEBEXSkill64001, DRALEBEXSkill64208, DRALEBEXSkill64301 ....
    /// </summary>
    public static class E_SKILL_STATE
    {
        /// <summary>
        /// These are plain int constants, not an enum. Values 0..5 must stay distinct.
        /// </summary>
        public const int JOYSTICK_MOVE = 0;
        public const int ALL = 1;
        public const int JOYSTICK_SKILL = 2;
        public const int JOYSTICK_DRAG = 3;
        public const int ALLOW_CHARGE = 4;
        public const int BIG_SKILL_READY = 5;
    }
}
