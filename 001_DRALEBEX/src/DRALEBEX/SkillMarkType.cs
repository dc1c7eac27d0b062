/*
 * Distinct integer codes 1 through 15, one per skill marker kind. Being consts, they are copied
 * into calling code at compile time.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class SkillMarkType
    {
        /// <summary>
        /// No code here is named for zero.
        /// </summary>
        public const int FIRE_RANGE = 1;
        public const int THIN_ARROWS = 2;
        public const int CIRCLE = 3;
        public const int FAT_ARROWS = 4;
        public const int CIRCLE_ARROWS = 5;
        public const int LONG_ARROWS = 6;
        public const int ANGLE_LINE = 7;
        public const int Sector = 8;
        public const int CIRCLE_PARABOLA = 9;
        public const int RECTANGLE = 10;
        public const int SNAKE = 11;
        public const int SHIELD = 12;
        public const int REFLECT_ARROWS = 13;
        public const int SELECT_RECTANGLE = 14;
        public const int FIXED_LENGTH_CIRCLE_ARROW = 15;
    }
}
