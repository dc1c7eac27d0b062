using System;
using System.IO;

namespace DRALEBEX
{
    /// <summary>
    /// Conversions into LFixed (also usable as x.ToFix()) and its binary form: the raw L as 8
    /// bytes. Fractions below 1/16384 are cut toward zero, as the Tr tables were made.
    /// </summary>
    public static class Fix
    {
        public static LFixed ToFix(this int v)
        {
            return new LFixed { L = (long)v << 14 };
        }

        public static LFixed ToFix(this long v)
        {
            return new LFixed { L = v << 14 };
        }

        public static LFixed ToFix(this float v)
        {
            return new LFixed { L = (long)((double)v * 16384.0) };
        }

        public static LFixed ToFix(this double v)
        {
            return new LFixed { L = (long)(v * 16384.0) };
        }

        public static LFixed ToFix(this LFixed v)
        {
            return v;
        }

        public static void WriteFixed(BinaryWriter Out, LFixed v)
        {
            Out.Write(v.L);
        }

        public static LFixed ReadFixed(BinaryReader In)
        {
            return new LFixed { L = In.ReadInt64() };
        }

        /// <summary>
        /// The value as a float rounded to two decimals: 1.72 * 2 gives 3.44.
        /// </summary>
        public static float RoundFix2(LFixed v)
        {
            return (float)Math.Round((double)v.L / 16384.0, 2, MidpointRounding.AwayFromZero);
        }
    }
}
