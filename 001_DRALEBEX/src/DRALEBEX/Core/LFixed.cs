using System;
using System.Globalization;

namespace DRALEBEX
{
    /// <summary>
    /// Fixed-point number for the lockstep kernel: L holds the value times 16384 (14 fractional
    /// bits), so every client computes the same bits.
    /// </summary>
    [Serializable]
    public struct LFixed : IComparable<LFixed>, IEquatable<LFixed>
    {
        /// <summary>
        /// 14 bits give a step of 1/16384, about 0.00006.
        /// </summary>
        const int FRACTION_BITS = 14;
        const long ONE = 1L << FRACTION_BITS;

        public long L;

        public LFixed(int v)
        {
            // For example, 3 becomes L = 49152.
            L = (long)v << FRACTION_BITS;
        }

        public LFixed(ref long raw)
        {
            // Stores the raw bits with no shift: raw 16384 means 1.0.
            L = raw;
        }

        public static readonly LFixed zero = new LFixed { L = 0 };
        public static readonly LFixed one = new LFixed { L = ONE };
        public static readonly LFixed two = new LFixed { L = ONE * 2 };
        public static readonly LFixed half = new LFixed { L = ONE / 2 };
        public static readonly LFixed minus = new LFixed { L = -ONE };
        public static readonly LFixed kEpsilon = new LFixed { L = 1 };
        /// <summary>
        /// The bounds are the int range shifted, so the whole part always fits an int.
        /// </summary>
        public static readonly LFixed maxValue = new LFixed { L = (long)int.MaxValue << FRACTION_BITS };
        public static readonly LFixed minValue = new LFixed { L = (long)int.MinValue << FRACTION_BITS };
        /// <summary>
        /// The tenths truncate. _01 is 1638/16384, just under 0.1.
        /// </summary>
        public static readonly LFixed _01 = new LFixed { L = ONE / 10 };
        public static readonly LFixed _02 = new LFixed { L = ONE * 2 / 10 };
        public static readonly LFixed _03 = new LFixed { L = ONE * 3 / 10 };
        public static readonly LFixed _04 = new LFixed { L = ONE * 4 / 10 };
        public static readonly LFixed _05 = new LFixed { L = ONE * 5 / 10 };
        public static readonly LFixed _06 = new LFixed { L = ONE * 6 / 10 };
        public static readonly LFixed _07 = new LFixed { L = ONE * 7 / 10 };
        public static readonly LFixed _09 = new LFixed { L = ONE * 9 / 10 };
        public static readonly LFixed _10 = new LFixed { L = ONE * 10 };
        public static readonly LFixed _100 = new LFixed { L = ONE * 100 };
        public static readonly LFixed _1000 = new LFixed { L = ONE * 1000 };
        public static readonly LFixed _10000 = new LFixed { L = ONE * 10000 };
        public static readonly LFixed _Circumference = new LFixed { L = ONE * 360 };

        /// <summary>
        /// Reads a decimal text such as "1.25" from the tables.
        /// </summary>
        public static LFixed Parse(string s)
        {
            // Using the invariant culture keeps '.' as the decimal point on every locale.
            return Fix.ToFix(double.Parse(s, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The editor's text form: the raw L, so Decode(Encode()) gives back the same bits.
        /// </summary>
        public string Encode()
        {
            return L.ToString(CultureInfo.InvariantCulture);
        }

        public static LFixed Decode(string s)
        {
            return new LFixed { L = long.Parse(s, CultureInfo.InvariantCulture) };
        }

        public static LFixed Min(LFixed a, LFixed b)
        {
            return a.L <= b.L ? a : b;
        }

        public static LFixed Max(LFixed a, LFixed b)
        {
            return a.L >= b.L ? a : b;
        }

        public static LFixed Clamp(LFixed v, LFixed min, LFixed max)
        {
            if (v.L < min.L)
            {
                return min;
            }
            if (v.L > max.L)
            {
                return max;
            }
            return v;
        }

        /// <summary>
        /// Nearest whole number, halves away from zero.
        /// </summary>
        public int round
        {
            get
            {
                if (L >= 0)
                {
                    // Adds a half before shifting. 2.5 (L 40960) gives (40960+8192)>>14 = 3.
                    return (int)((L + ONE / 2) >> FRACTION_BITS);
                }
                // Negatives are rounded on their magnitude, so -2.5 gives -3. A plain shift would
                // give -2.
                return -(int)((-L + ONE / 2) >> FRACTION_BITS);
            }
        }

        public int ceil
        {
            // Adding ONE-1 before the flooring shift rounds toward +infinity. -1.5 gives -1, and
            // 2.0 stays 2.
            get { return (int)((L + ONE - 1) >> FRACTION_BITS); }
        }

        public int floor
        {
            // The arithmetic shift floors, so -1.5 gives -2. The int cast gives -1 instead.
            get { return (int)(L >> FRACTION_BITS); }
        }

        public LFixed pow_2
        {
            // L*L overflows long once |value| passes about 185,000 (2^17.5).
            get { return new LFixed { L = (L * L) >> FRACTION_BITS }; }
        }

        public LFixed Abs
        {
            get { return new LFixed { L = L < 0 ? -L : L }; }
        }

        /// <summary>
        /// Square root by integer Newton steps on L * 16384; zero for negative values.
        /// </summary>
        public LFixed sqrt
        {
            get
            {
                if (L <= 0)
                {
                    return zero;
                }
                // One more shift makes the root come out with 14 fraction bits: sqrt(L*2^14) =
                // sqrt(v)*2^14. For example, 4 gives n = 2^30 and x = 32768, which is 2.0.
                ulong n = (ulong)L << FRACTION_BITS;
                // The double guess can be off by one for large n. The two loops correct it to the
                // exact integer floor.
                ulong x = (ulong)Math.Sqrt(n);
                while (x * x > n)
                {
                    x--;
                }
                while ((x + 1) * (x + 1) <= n)
                {
                    x++;
                }
                return new LFixed { L = (long)x };
            }
        }

        /// <summary>
        /// The value as a float rounded to two decimals, for display.
        /// </summary>
        public float ToRoundFloat()
        {
            return Fix.RoundFix2(this);
        }

        public int CompareTo(LFixed other)
        {
            return L.CompareTo(other.L);
        }

        public bool Equals(LFixed other)
        {
            return L == other.L;
        }

        public override bool Equals(object obj)
        {
            return obj is LFixed && ((LFixed)obj).L == L;
        }

        public override int GetHashCode()
        {
            return L.GetHashCode();
        }

        public override string ToString()
        {
            // For display only. It goes through double and keeps at most four decimals.
            return ((double)L / ONE).ToString("0.####", CultureInfo.InvariantCulture);
        }

        public static implicit operator LFixed(int v)
        {
            return new LFixed { L = (long)v << FRACTION_BITS };
        }

        public static implicit operator LFixed(long v)
        {
            // The shift is unchecked, so values beyond about ±5.6e14 (2^49) lose their high bits.
            return new LFixed { L = v << FRACTION_BITS };
        }

        public static explicit operator int(LFixed v)
        {
            // Division truncates toward zero, so -1.5 gives -1, whereas floor gives -2.
            return (int)(v.L / ONE);
        }

        public static explicit operator float(LFixed v)
        {
            return (float)v.L / ONE;
        }

        public static implicit operator double(LFixed v)
        {
            // Being implicit, this lets an LFixed enter double arithmetic with no cast.
            return (double)v.L / ONE;
        }

        public static LFixed operator +(LFixed a)
        {
            return a;
        }

        public static LFixed operator -(LFixed a)
        {
            return new LFixed { L = -a.L };
        }

        public static LFixed operator +(LFixed a, LFixed b)
        {
            return new LFixed { L = a.L + b.L };
        }

        public static LFixed operator -(LFixed a, LFixed b)
        {
            return new LFixed { L = a.L - b.L };
        }

        public static LFixed operator *(LFixed a, LFixed b)
        {
            // The raw product has 28 fraction bits, and the shift brings it back to 14. For
            // example, 1.5*2 is 24576*32768>>14 = 49152 = 3. It overflows once the product of the
            // values passes about 3.4e10.
            return new LFixed { L = (a.L * b.L) >> FRACTION_BITS };
        }

        public static LFixed operator /(LFixed a, LFixed b)
        {
            // The dividend is shifted first so the quotient keeps 14 fraction bits. A zero divisor
            // throws DivideByZeroException.
            return new LFixed { L = (a.L << FRACTION_BITS) / b.L };
        }

        public static LFixed operator +(LFixed a, int b)
        {
            return new LFixed { L = a.L + ((long)b << FRACTION_BITS) };
        }

        public static LFixed operator +(int a, LFixed b)
        {
            return new LFixed { L = ((long)a << FRACTION_BITS) + b.L };
        }

        public static LFixed operator -(LFixed a, int b)
        {
            return new LFixed { L = a.L - ((long)b << FRACTION_BITS) };
        }

        public static LFixed operator -(int a, LFixed b)
        {
            return new LFixed { L = ((long)a << FRACTION_BITS) - b.L };
        }

        public static LFixed operator *(LFixed a, int b)
        {
            // An int factor is unscaled, so no shift is needed. 1.5*3 gives L 24576*3 = 73728,
            // which is 4.5.
            return new LFixed { L = a.L * b };
        }

        public static LFixed operator *(int a, LFixed b)
        {
            return new LFixed { L = a * b.L };
        }

        public static LFixed operator /(LFixed a, int b)
        {
            // An int divisor is unscaled too. b = 0 throws.
            return new LFixed { L = a.L / b };
        }

        public static LFixed operator /(int a, LFixed b)
        {
            // a is shifted by 28 bits so that dividing by b's 14 leaves 14. 1/2.0 gives 2^28/32768
            // = 8192, which is 0.5.
            return new LFixed { L = ((long)a << (FRACTION_BITS * 2)) / b.L };
        }

        public static bool operator ==(LFixed a, LFixed b) { return a.L == b.L; }
        public static bool operator !=(LFixed a, LFixed b) { return a.L != b.L; }
        public static bool operator <(LFixed a, LFixed b) { return a.L < b.L; }
        public static bool operator >(LFixed a, LFixed b) { return a.L > b.L; }
        public static bool operator <=(LFixed a, LFixed b) { return a.L <= b.L; }
        public static bool operator >=(LFixed a, LFixed b) { return a.L >= b.L; }

        /// <summary>
        /// The int is scaled before comparing, so 2.5 &gt; 2 holds with no rounding.
        /// </summary>
        public static bool operator ==(LFixed a, int b) { return a.L == ((long)b << FRACTION_BITS); }
        public static bool operator !=(LFixed a, int b) { return a.L != ((long)b << FRACTION_BITS); }
        public static bool operator <(LFixed a, int b) { return a.L < ((long)b << FRACTION_BITS); }
        public static bool operator >(LFixed a, int b) { return a.L > ((long)b << FRACTION_BITS); }
        public static bool operator <=(LFixed a, int b) { return a.L <= ((long)b << FRACTION_BITS); }
        public static bool operator >=(LFixed a, int b) { return a.L >= ((long)b << FRACTION_BITS); }

        public static bool operator ==(int a, LFixed b) { return ((long)a << FRACTION_BITS) == b.L; }
        public static bool operator !=(int a, LFixed b) { return ((long)a << FRACTION_BITS) != b.L; }
        public static bool operator <(int a, LFixed b) { return ((long)a << FRACTION_BITS) < b.L; }
        public static bool operator >(int a, LFixed b) { return ((long)a << FRACTION_BITS) > b.L; }
        public static bool operator <=(int a, LFixed b) { return ((long)a << FRACTION_BITS) <= b.L; }
        public static bool operator >=(int a, LFixed b) { return ((long)a << FRACTION_BITS) >= b.L; }
    }
}
