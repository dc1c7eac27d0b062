using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// A pair of ints: a grid cell (x, y) or two ids used together as a key.
    /// </summary>
    public struct IntXY
    {
        public int x;
        public int y;

        public IntXY(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// True for the empty pair (0, 0) that a failed look-up hands back.
        /// </summary>
        public bool Invalued
        {
            get { return x == 0 && y == 0; }
        }

        /// <summary>
        /// Compares pairs by value for dictionaries keyed by IntXY.
        /// </summary>
        public class Cmp : IEqualityComparer<IntXY>
        {
            public bool Equals(IntXY a, IntXY b)
            {
                return a.x == b.x && a.y == b.y;
            }

            public int GetHashCode(IntXY v)
            {
                return v.x * 31 + v.y;
            }
        }

        public override bool Equals(object obj)
        {
            return obj is IntXY && ((IntXY)obj).x == x && ((IntXY)obj).y == y;
        }

        public override int GetHashCode()
        {
            return x * 31 + y;
        }

        public override string ToString()
        {
            return "(" + x + "," + y + ")";
        }
    }
}
