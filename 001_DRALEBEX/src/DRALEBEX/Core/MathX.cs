using System;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// Small maths helpers on LFixed and int for the kernel, and on the engine's vectors for the
    /// view's smoothing.
    /// </summary>
    public static class MathX
    {
        public static int Abs(int v)
        {
            return v < 0 ? -v : v;
        }

        public static LFixed Abs(LFixed v)
        {
            return v.L < 0 ? new LFixed { L = -v.L } : v;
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
        /// a + (b - a) * t, with t not clamped.
        /// </summary>
        public static LFixed Lerp(LFixed a, LFixed b, LFixed t)
        {
            return a + (b - a) * t;
        }

        /// <summary>
        /// result = a + (b - a) * t, t not clamped; result may be a or b itself.
        /// </summary>
        public static void Lerp(ref Vector3 result, ref Vector3 a, ref Vector3 b, float t)
        {
            result.x = a.x + (b.x - a.x) * t;
            result.y = a.y + (b.y - a.y) * t;
            result.z = a.z + (b.z - a.z) * t;
        }

        /// <summary>
        /// Lerp of x and z only; result keeps its own y.
        /// </summary>
        public static void LerpXZ(ref Vector3 result, ref Vector3 a, ref Vector3 b, float t)
        {
            result.x = a.x + (b.x - a.x) * t;
            result.z = a.z + (b.z - a.z) * t;
        }
    }
}
