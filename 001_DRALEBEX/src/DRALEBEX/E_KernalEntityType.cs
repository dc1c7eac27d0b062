namespace DRALEBEX
{
    /// <summary>
    /// These are plain byte constants, not an enum, so the values are not contiguous: 10 and 11
    /// come after 12 and 13, and HERO is 20.
    /// </summary>
    public static class E_KernalEntityType
    {
        public const byte INVALID = 0;
        public const byte PAWN = 1;
        public const byte BOSS = 2;
        public const byte BASTION = 3;
        public const byte CAR = 4;
        public const byte SUMMON = 5;
        public const byte SHIELD = 6;
        public const byte SUPPLY = 7;
        public const byte BUFF = 8;
        public const byte STONE = 9;
        public const byte POWERPOINT = 12;
        public const byte POWERPACK = 13;
        public const byte SKILL = 10;
        public const byte BOMB = 11;
        public const byte HERO = 20;

        /// <summary>
        /// SHIELD is left out here, while KernalEntity.CanBeAttacked includes it.
        /// </summary>
        public static bool IsAliveTarget(byte type)
        {
            switch (type)
            {
                case PAWN:
                case BOSS:
                case BASTION:
                case SUMMON:
                case SUPPLY:
                case POWERPOINT:
                case HERO:
                    return true;
            }
            return false;
        }
    }
}
