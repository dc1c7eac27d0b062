/*
 * Provides whole-degree lookups. Quat returns a cached rotation about the Y axis, and VMathX
 * returns a cached sine or cosine. Each lookup uses a 360-entry table that is built on first use.
 * Inputs are reduced to an index in 0–359 before the lookup, so callers may pass negative or
 * larger angles. Fractional degrees are dropped rather than interpolated.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class Quat
    {
        static Quaternion[] M;

        static void Init()
        {
            M = new Quaternion[360];
            for (int i = 0; i < 360; ++i)
            {
                M[i] = Quaternion.Euler(0, (float)i, 0);
            }
        }
        public static Quaternion At(float angle)
        {
            if (M == null)
            {
                Init();
            }

            // The float is truncated toward zero before wrapping. -90.7 becomes -90 and then 270,
            // and 359.9 uses the 359-degree entry.
            int m = (int)angle;
            for (; m < 0; m += 360)
            { }
            m %= 360;
            return M[m];
        }

        public static Quaternion At(int angle)
        {
            if (M == null)
            {
                Init();
            }
            int m = angle;
            // Adding 360 until the value is non-negative, then taking the remainder, maps any int
            // into 0–359. For example, -725 goes to -5 and then to 355.
            for (; m < 0; m += 360)
            { }
            m %= 360;
            return M[m];
        }
    }

    public static class VMathX
    {
        private static float[] VecSin;
        private static float[] VecCos;

        public static void Init()
        {
            // Both tables are built together, so checking VecSin alone is enough to skip a
            // rebuild.
            if (VecSin != null)
            {
                return;
            }

            VecSin = new float[360];
            VecCos = new float[360];
            for (int i = 0; i < 360; i++)
            {
                double rad = i * 2 * System.Math.PI / 360;
                VecSin[i] = (float)(System.Math.Sin(rad));
                VecCos[i] = (float)(System.Math.Cos(rad));
            }
        }

        public static int FixAngle(int angle)
        {
            if (angle > 0)
            {
                angle = angle % 360;
            }
            else if (angle < 0)
            {
                angle = angle % 360;
                // C#'s % keeps the sign of the dividend, so negative angles need this second step.
                // -30 % 360 is -30, and (360 - 30) % 360 is 330. -360 ends at 0.
                angle = (360 + angle) % 360;
            }
            return angle;
        }

        public static float Cos(int angle)
        {
            if (VecCos == null)
            {
                Init();
            }
            angle = FixAngle(angle);
            return VecCos[angle];
        }

        public static float Sin(int angle)
        {
            if (VecSin == null)
            {
                Init();
            }

            angle = FixAngle(angle);
            return VecSin[angle];
        }
    }
}
