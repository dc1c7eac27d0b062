/*
 * Float, Vector2, Vector3 and Quaternion helpers that do each arithmetic step in double and round
 * back to float. Fix3, Fix4 and Fix5 widen to double, defer to the double overloads of the same
 * name, and narrow the result. The plain Fix leaves values as they are, so its vector and
 * quaternion forms return copies with equal components. The vector helpers apply the scalar
 * helpers componentwise.
 */
using UnityEngine;

namespace DRALEBEX
{
    public static class FloatExt
    {
        public const float partition = 0.4758f;
        public const int accuracy = 10000;  // = 10^4

        public static string DebugInfo(this float f)
        {
            double d = f;
            // Scales by accuracy squared and truncates toward zero, so 1.5f prints as 150000000
            // and digits beyond the eighth decimal are dropped. accuracy * accuracy is int
            // arithmetic giving 100000000, which fits in int.
            long l = (long)(d * (accuracy * accuracy));
            return l.ToString();
        }

        public static float Fix3(this float f)
        {
            double d = f;

            return (float)d.Fix3();
        }

        public static float Fix4(this float f)
        {
            double d = f;
            return (float)d.Fix4();
        }

        public static float Fix5(this float f)
        {
            double d = f;
            return (float)d.Fix5();
        }

        public static float Fix(this float f)
        {
            return f;
        }

        public static Vector3 Fix(this Vector3 v)
        {
            v.x = Fix(v.x);
            v.y = Fix(v.y);
            v.z = Fix(v.z);
            return v;
        }

        public static Quaternion Fix(this Quaternion q)
        {
            q.x = Fix(q.x);
            q.y = Fix(q.y);
            q.z = Fix(q.z);
            q.w = Fix(q.w);
            return q;
        }

        public static float Add(this float f, float other)
        {
            double d1 = f;
            double d2 = other;
            return (float)(d1 + d2);
        }

        public static float Sub(this float f, float other)
        {
            double d1 = f;
            double d2 = other;
            return (float)(d1 - d2);
        }

        public static float Mul(this float f, float other)
        {
            double d1 = f;
            double d2 = other;
            return (float)(d1 * d2);
        }

        /// <summary>
        /// Division by zero follows double rules and gives infinity or NaN instead of throwing, and
        /// the cast keeps that value.
        /// </summary>
        public static float Div(this float f, float other)
        {
            double d1 = f;
            double d2 = other;
            return (float)(d1 / d2);
        }

        public static Vector3 Add(this Vector3 v, Vector3 other)
        {
            // temp starts as a copy of other, but every component is then overwritten, so the
            // result is v + other (or v - other for Sub).
            Vector3 temp = other;
            temp.x = Add(v.x, temp.x);
            temp.y = Add(v.y, temp.y);
            temp.z = Add(v.z, temp.z);
            return temp;
        }

        public static Vector3 Sub(this Vector3 v, Vector3 other)
        {
            Vector3 temp = other;
            temp.x = Sub(v.x, temp.x);
            temp.y = Sub(v.y, temp.y);
            temp.z = Sub(v.z, temp.z);
            return temp;
        }

        /// <summary>
        /// Vector parameters are struct copies, so writing to v changes only the returned value,
        /// not the caller's vector.
        /// </summary>
        public static Vector3 Mul(this Vector3 v, float f)
        {
            v.x = Mul(v.x, f);
            v.y = Mul(v.y, f);
            v.z = Mul(v.z, f);
            return v;
        }

        public static Vector3 Div(this Vector3 v, float f)
        {
            v.x = Div(v.x, f);
            v.y = Div(v.y, f);
            v.z = Div(v.z, f);
            return v;
        }
        public static Vector2 Add(this Vector2 v, Vector2 other)
        {
            Vector2 temp = other;
            temp.x = Add(v.x, temp.x);
            temp.y = Add(v.y, temp.y);
            return temp;
        }

        public static Vector2 Sub(this Vector2 v, Vector2 other)
        {
            Vector2 temp = other;
            temp.x = Sub(v.x, temp.x);
            temp.y = Sub(v.y, temp.y);
            return temp;
        }

        public static Vector2 Mul(this Vector2 v, float f)
        {
            v.x = Mul(v.x, f);
            v.y = Mul(v.y, f);
            return v;
        }

        public static Vector2 Div(this Vector2 v, float f)
        {
            v.x = Div(v.x, f);
            v.y = Div(v.y, f);
            return v;
        }
    }
}
