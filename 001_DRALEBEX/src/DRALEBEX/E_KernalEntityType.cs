/*
 * Byte codes for entity kinds, stored in KernalEntity.EntityType, plus a test for which kinds
 * count as live targets. The values are not declared in numeric order: SKILL and BOMB (10, 11)
 * come after POWERPOINT and POWERPACK (12, 13), and no constant takes 14 to 19, so read each
 * number rather than its position.
 */
namespace DRALEBEX
{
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
        // Kinds that the skill and buff code names and that no entity of this game takes.
        public const byte VISION = 21;
        public const byte STATIC_BARRIER = 22;
        public const byte FLY_BARRIER = 23;
        public const byte BARRICADE = 24;
        public const byte Building = 25;
        public const byte Base = 26;
        public const byte EntityType_TheoDragon = 27;
        public const byte KET_GOD = 28;
        public const byte EXISTENCE = 29;
        public const byte KE_SUMMON_SELECTCITY = 30;
        public const byte Flyer = 31;

        /// <summary>
        /// True for seven kinds: PAWN, BOSS, BASTION, SUMMON, SUPPLY, POWERPOINT and HERO. Every
        /// other code gives false, INVALID included. SHIELD is left out here even though
        /// KernalEntity.CanBeAttacked accepts it.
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
