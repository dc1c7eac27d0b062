namespace Proto
{
    /// <summary>
    /// Action factory ids that the kernel looks up by name: the base node, the skill's buff
    /// stage (E_ActionType.Buff) and the attached effect that KOpAttachEffect registers.
    /// </summary>
    public static class PBOpType
    {
        public const int OP_NULL = 0;
        public const int OP_BUFF = DRALEBEX.E_ActionType.Buff;
        public const int OP_ATTACH_EFFECT = 30;
    }
}
