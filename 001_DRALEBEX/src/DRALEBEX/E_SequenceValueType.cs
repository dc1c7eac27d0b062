namespace DRALEBEX
{
    /// <summary>
    /// Used by KBaseAction.
    /// </summary>
    public enum E_SequenceValueType
    {
        /// <summary>
        /// Values run 0..16 without gaps. Add new kinds at the end so existing numbers keep their
        /// meaning.
        /// </summary>
        E_SCENE = 0,
        E_FIRE_POS = 1,
        E_FIRE_ROTATION = 2,
        E_TARGET_ID = 3,
        E_TARGET_POS = 4,
        E_SELECT_POS = 5,
        E_SKILL_USER_ENTITY = 6,
        E_SKILL_USER_POS = 7,
        E_SKILL_USER_ROT = 8,
        E_SKILL_USER_DIRECT = 9,
        E_SKILL_USER_BACKWARD = 10,
        E_SELECT_ROT = 11,
        E_SKILL_USER_MASTER = 12,
        E_SKILL_USER_DIRECT_FACE = 13,
        E_SKILL_USER_DIRECT_ROT_FACE = 14,
        E_SKILL_USER_DIRECT_MOVE = 15,
        E_SKILL_USER_DIRECT_FIRE = 16,
    }
}
