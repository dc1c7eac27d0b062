using System;

namespace DRALEBEX
{
    /// <summary>
    /// Fixed-point position or direction of the kernel: three LFixed, 24 bytes, laid out like the
    /// engine's Vector3, to and from which it converts (y is up, x to the right, z forward). Distance, FastDot, FastCrossY and the
    /// *WithoutY members work in the ground (xz) plane.
    /// </summary>
    [Serializable]
    public struct Vec3
    {
        public LFixed x;
        public LFixed y;
        public LFixed z;

        public Vec3(LFixed x, LFixed y, LFixed z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vec3(LFixed x, LFixed z)
        {
            this.x = x;
            this.y = LFixed.zero;
            this.z = z;
        }

        public static readonly Vec3 zero = new Vec3(0, 0, 0);
        public static readonly Vec3 one = new Vec3(1, 1, 1);
        public static readonly Vec3 forward = new Vec3(0, 0, 1);
        public static readonly Vec3 back = new Vec3(0, 0, -1);
        public static readonly Vec3 left = new Vec3(-1, 0, 0);
        public static readonly Vec3 right = new Vec3(1, 0, 0);
        public static readonly Vec3 up = new Vec3(0, 1, 0);

        public static LFixed Dot(Vec3 a, Vec3 b)
        {
            return new LFixed { L = (a.x.L * b.x.L + a.y.L * b.y.L + a.z.L * b.z.L) >> 14 };
        }

        public static LFixed Dot(ref Vec3 a, ref Vec3 b)
        {
            return new LFixed { L = (a.x.L * b.x.L + a.y.L * b.y.L + a.z.L * b.z.L) >> 14 };
        }

        public static LFixed FastDot(ref Vec3 a, ref Vec3 b)
        {
            return new LFixed { L = (a.x.L * b.x.L + a.z.L * b.z.L) >> 14 };
        }

        /// <summary>
        /// The y part of a x b: positive when b lies to the right of a seen from above.
        /// </summary>
        public static LFixed FastCrossY(Vec3 a, Vec3 b)
        {
            return new LFixed { L = (a.z.L * b.x.L - a.x.L * b.z.L) >> 14 };
        }

        public static LFixed FastCrossY(ref Vec3 a, ref Vec3 b)
        {
            return new LFixed { L = (a.z.L * b.x.L - a.x.L * b.z.L) >> 14 };
        }

        public static LFixed Distance(Vec3 a, Vec3 b)
        {
            LFixed dx = a.x - b.x;
            LFixed dz = a.z - b.z;
            return (dx.pow_2 + dz.pow_2).sqrt;
        }

        public static LFixed Distance(ref Vec3 a, ref Vec3 b)
        {
            LFixed dx = a.x - b.x;
            LFixed dz = a.z - b.z;
            return (dx.pow_2 + dz.pow_2).sqrt;
        }

        public static LFixed DistanceWithY(Vec3 a, Vec3 b)
        {
            return (a - b).fastMagnitude;
        }

        /// <summary>
        /// The heading of dir in whole degrees, as Tr.Angle gives it.
        /// </summary>
        public static int CalAngle2(ref Vec3 dir)
        {
            return Tr.Angle(dir.x, dir.z);
        }

        /// <summary>
        /// Moves from a toward b by t in x and z; y stays a's.
        /// </summary>
        public static Vec3 LerpXZ(ref Vec3 a, ref Vec3 b, LFixed t)
        {
            return new Vec3(a.x + (b.x - a.x) * t, a.y, a.z + (b.z - a.z) * t);
        }

        public LFixed fastSqrMagnitude
        {
            get { return new LFixed { L = (x.L * x.L + y.L * y.L + z.L * z.L) >> 14 }; }
        }

        public LFixed fastMagnitude
        {
            get { return fastSqrMagnitude.sqrt; }
        }

        public Vec3 normalized
        {
            get
            {
                Vec3 v = this;
                v.Normalize();
                return v;
            }
        }

        public Vec3 normalizedWithoutY
        {
            get
            {
                Vec3 v = this;
                v.NormalizeWithoutY();
                return v;
            }
        }

        /// <summary>
        /// Scales to length one; a zero vector stays zero.
        /// </summary>
        public void Normalize()
        {
            LFixed m = fastMagnitude;
            if (m.L == 0)
            {
                return;
            }
            x = x / m;
            y = y / m;
            z = z / m;
        }

        /// <summary>
        /// Drops y and scales x and z to length one; a vector with no x or z becomes zero.
        /// </summary>
        public void NormalizeWithoutY()
        {
            y = LFixed.zero;
            LFixed m = (x.pow_2 + z.pow_2).sqrt;
            if (m.L == 0)
            {
                x = LFixed.zero;
                z = LFixed.zero;
                return;
            }
            x = x / m;
            z = z / m;
        }

        /// <summary>
        /// The vector turned 90 degrees clockwise in the ground plane (forward gives right).
        /// </summary>
        public Vec3 Right()
        {
            return new Vec3(z, y, -x);
        }

        /// <summary>
        /// A hash of the exact bits, summed over entities to compare clients' states.
        /// </summary>
        public long CalculateMD5()
        {
            unchecked
            {
                return x.L * 73856093L ^ y.L * 19349663L ^ z.L * 83492791L;
            }
        }

        public static Vec3 operator +(Vec3 a, Vec3 b)
        {
            return new Vec3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vec3 operator -(Vec3 a, Vec3 b)
        {
            return new Vec3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vec3 operator -(Vec3 a)
        {
            return new Vec3(-a.x, -a.y, -a.z);
        }

        public static Vec3 operator *(Vec3 a, LFixed b)
        {
            return new Vec3(a.x * b, a.y * b, a.z * b);
        }

        public static Vec3 operator *(LFixed b, Vec3 a)
        {
            return new Vec3(a.x * b, a.y * b, a.z * b);
        }

        public static Vec3 operator *(Vec3 a, int b)
        {
            return new Vec3(a.x * b, a.y * b, a.z * b);
        }

        public static Vec3 operator /(Vec3 a, LFixed b)
        {
            return new Vec3(a.x / b, a.y / b, a.z / b);
        }

        public static Vec3 operator /(Vec3 a, int b)
        {
            return new Vec3(a.x / b, a.y / b, a.z / b);
        }

        public static bool operator ==(Vec3 a, Vec3 b)
        {
            return a.x.L == b.x.L && a.y.L == b.y.L && a.z.L == b.z.L;
        }

        public static bool operator !=(Vec3 a, Vec3 b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is Vec3 && (Vec3)obj == this;
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);
        }

        /// <summary>
        /// A kernel offset added to an engine position stays in the engine's float space.
        /// </summary>
        public static UnityEngine.Vector3 operator +(Vec3 a, UnityEngine.Vector3 b)
        {
            return (UnityEngine.Vector3)a + b;
        }

        public static implicit operator UnityEngine.Vector3(Vec3 v)
        {
            return new UnityEngine.Vector3((float)v.x, (float)v.y, (float)v.z);
        }

        public static implicit operator Vec3(UnityEngine.Vector3 v)
        {
            return new Vec3(Fix.ToFix(v.x), Fix.ToFix(v.y), Fix.ToFix(v.z));
        }

        /// <summary>
        /// The exact bits, for comparing clients' logs.
        /// </summary>
        public string DebugInfo()
        {
            return "(" + x.L + "," + y.L + "," + z.L + ")";
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }
}
