/*
 * Holds shared static scratch values (two ints, an LFixed, a Vec3 and an IntXY) and an enum
 * listing reasons something cannot be seen.
 */
namespace DRALEBEX
{

    public static class EventArgumentCache
    {
        public static int sInt = 0;
        public static int sInt2 = 0;
        public static LFixed sFixed = new LFixed();
        public static Vec3 sPt = new Vec3();
        public static IntXY xy;
    }

    enum FowCannotSeeReason
    {
        None,
        OutOfVisionRange,
        HideInGrass,
        BlockByObstacle,
    }

}
