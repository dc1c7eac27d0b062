/*
 * Declares an action-priority enum with explicit values, a render-quality enum numbered 0 to 3 by
 * order, and team ids as byte constants where NONE is 0.
 */
using System;

namespace DRALEBEX
{
    [Serializable]
    public enum E_ActionPriority
    {
        [EnumAttribute("默认值", "Default")]
        Default = 0,
        [EnumAttribute("技能 下 1", "Skill_Down_1")]
        Skill_Down_1 = 370,
    }

    public enum E_GameRenderQuality
    {
        High,
        Medium,
        Low,
        Emulator,
    }

    public static class E_BornTeam
    {
        public const byte NONE = 0;
        public const byte TeamA = 1;
        public const byte TeamB = 2;
    }

}
