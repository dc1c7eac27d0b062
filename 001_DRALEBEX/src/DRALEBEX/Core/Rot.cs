using System;

namespace DRALEBEX
{
    /// <summary>
    /// Fixed-point rotation about the vertical axis only: Angle in degrees in [0,360), measured
    /// from +z toward +x as Tr.Angle gives it. It fits
    /// in the 24 bytes of CommonActionParam2 beside Vec3.
    /// </summary>
    [Serializable]
    public struct Rot
    {
        public LFixed Angle;

        public Rot(int angle)
        {
            Angle = Fix.ToFix(Tr.FixAngle(angle));
        }

        public Rot(LFixed angle)
        {
            Angle = Tr.FixAngle(angle);
        }

        /// <summary>
        /// The heading of the direction (x, z).
        /// </summary>
        public Rot(LFixed x, LFixed z)
        {
            Angle = Fix.ToFix(Tr.Angle(x, z));
        }

        public static readonly Rot identity = new Rot(0);

        public static implicit operator UnityEngine.Quaternion(Rot r)
        {
            return UnityEngine.Quaternion.Euler(0f, (float)r.Angle, 0f);
        }

        /// <summary>
        /// Keeps only the turn about the vertical axis.
        /// </summary>
        public static implicit operator Rot(UnityEngine.Quaternion q)
        {
            return new Rot(Fix.ToFix(q.eulerAngles.y));
        }

        /// <summary>
        /// The turn back: a * a.Inverse() is identity.
        /// </summary>
        public Rot Inverse()
        {
            return new Rot(-Angle);
        }

        /// <summary>
        /// The two turns one after the other.
        /// </summary>
        public static Rot operator *(Rot a, Rot b)
        {
            return new Rot(a.Angle + b.Angle);
        }

        /// <summary>
        /// Turns v by the angle about the y axis: forward becomes (sin, 0, cos).
        /// </summary>
        public static Vec3 operator *(Rot r, Vec3 v)
        {
            LFixed sin = Tr.Sin(r.Angle);
            LFixed cos = Tr.Cos(r.Angle);
            return new Vec3(v.x * cos + v.z * sin, v.y, v.z * cos - v.x * sin);
        }
    }
}
