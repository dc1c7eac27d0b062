using System;

namespace DRALEBEX
{
    /// <summary>
    /// Rounds to a fixed number of decimals: 1.23456 gives 1.235 (Fix3).
    /// </summary>
    public static class DoubleExt
    {
        public static double Fix3(this double d)
        {
            return Math.Round(d, 3);
        }

        public static double Fix4(this double d)
        {
            return Math.Round(d, 4);
        }

        public static double Fix5(this double d)
        {
            return Math.Round(d, 5);
        }
    }
}
