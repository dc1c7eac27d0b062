/*
 * A value type that carries one action parameter: either a plain int, LFixed, bool, Vec3 or Rot
 * held in an overlaid CommonActionParam2, or an object reference in O. Implicit conversions in
 * both directions let callers assign and read plain values directly. Equality, hashing and
 * ordering switch on whether an object is present. CommonActionParam2 stores all five value kinds
 * at the same offset, so only the kind last written is meaningful.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DRALEBEX
{
    public struct CommonActionParam : IEquatable<CommonActionParam>, IComparable<CommonActionParam>
    {
        /// <summary>
        /// Plain-value storage; equality and ordering ignore it whenever either side carries an
        /// object.
        /// </summary>
        private CommonActionParam2 param;
        private object o;
        public string DebugInfo()
        {
            string s = "CommonActionParam :";
            return s;
        }

        public object O { get => o; set => o = value; }

        #region comarable

        public int CompareTo(CommonActionParam other)
        {
            // Ordering: equal params give 0, and two object-free params order by their plain
            // values. A param without an object sorts before one with an object, and two objects
            // order by identity hash codes; for example, int 3 against any object-carrying param
            // gives -1.
            if (Equals(other))
            {
                return 0;
            }
            if (o == null || other.o == null)
            {
                if (o == null && other.o == null)
                {
                    return param.CompareTo(other.param);
                }
                return o == null ? -1 : 1;
            }
            return RuntimeHelpers.GetHashCode(o).CompareTo(RuntimeHelpers.GetHashCode(other.o));
        }

        public override int GetHashCode()
        {
            // Every object-carrying param hashes to 0, which stays consistent with Equals because
            // objects match only by reference.
            if(o != null)
            {
                return 0;
            }
            return param.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj is CommonActionParam)
            {
                CommonActionParam p = (CommonActionParam)obj;
                return Equals(p);
            }

            return false;
        }

        public bool Equals(CommonActionParam other)
        {
            // Two object-free params compare plain values. Otherwise == on object is reference
            // equality, so a null and a non-null object never match, nor do equal numbers boxed
            // separately.
            if(O == null && other.O == null)
            {
                return param.Equals(other.param);
            }
            else
            {
                return O == other.O;
            }
        }

        #endregion
        /// <summary>
        /// The reading conversions reinterpret the shared storage, so reading an int from a param
        /// built from an LFixed returns overlapping bytes, not a converted number.
        /// </summary>
        public static implicit operator LFixed(CommonActionParam p)
        {
            return p.param;
        }
        public static implicit operator int(CommonActionParam p)
        {
            return p.param;
        }
        public static implicit operator bool(CommonActionParam p)
        {
            return p.param;
        }
        public static implicit operator Vec3(CommonActionParam p)
        {
            return p.param;
        }
        public static implicit operator Rot(CommonActionParam p)
        {
            return p.param;
        }
        /// <summary>
        /// Each writing conversion starts from a zeroed struct, so the bytes past the written value
        /// are zero and two params built from the same value compare equal.
        /// </summary>
        public static implicit operator CommonActionParam(int i)
        {
            return new CommonActionParam() { param = i };
        }
        public static implicit operator CommonActionParam(LFixed f)
        {
            return new CommonActionParam() { param = f };
        }
        public static implicit operator CommonActionParam(bool b)
        {
            return new CommonActionParam() { param = b };
        }
        public static implicit operator CommonActionParam(Vec3 v)
        {
            return new CommonActionParam() { param = v };
        }
        public static implicit operator CommonActionParam(Rot r)
        {
            return new CommonActionParam() { param = r };
        }
        /// <summary>
        /// The INIT_ helpers are named wrappers over the implicit conversions; there is none for
        /// bool.
        /// </summary>
        public static CommonActionParam INIT_I(int i)
        {
            return i;
        }
        public static CommonActionParam INIT_F(LFixed f)
        {
            return f;
        }
        public static CommonActionParam INIT_V3(Vec3 v)
        {
            return v;
        }
        public static CommonActionParam INIT_Q(Rot q)
        {
            return q;
        }
    }

    /// <summary>
    /// Explicit layout puts every field at offset 0 in a fixed 24-byte struct, so the fields
    /// overlay one another and writing one overwrites the start of the others.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    public struct CommonActionParam2 : IEquatable<CommonActionParam2>, IComparable<CommonActionParam2>
    {
        [FieldOffset(0)]
        private int i;

        [FieldOffset(0)]
        private LFixed f;

        [FieldOffset(0)]
        private bool b;

        [FieldOffset(0)]
        private Vec3 v;

        [FieldOffset(0)]
        private Rot r;

        public int I { get => i; set => i = value; }

        public LFixed F { get => f; set => f = value; }

        public bool B { get => b; set => b = value; }

        public Vec3 V { get => v; set => v = value; }

        public Rot R { get => r; set => r = value; }

        #region comaral

        public int CompareTo(CommonActionParam2 other)
        {
            if (Equals(other))
            {
                return 0;
            }
            // Orders by x, then y, then z of the storage read as a Vec3, whatever kind was
            // written; for example, (1,2,3) against (1,5,0) first differs at y and gives -1.
            int c = V.x.CompareTo(other.V.x);
            if (c != 0) return c;
            c = V.y.CompareTo(other.V.y);
            if (c != 0) return c;
            return V.z.CompareTo(other.V.z);
        }

        public override int GetHashCode()
        {
            return V.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj is CommonActionParam2)
            {
                CommonActionParam2 p = (CommonActionParam2)obj;
                return Equals(p);
            }

            return false;
        }

        public bool Equals(CommonActionParam2 other)
        {
            // Equality looks only at the three Vec3 components read from the shared bytes, not at
            // which field was written.
            return
                V.x.Equals(other.V.x) &&
                V.y.Equals(other.V.y) &&
                V.z.Equals(other.V.z);


        }

        #endregion

        public static implicit operator LFixed(CommonActionParam2 p)
        {
            return p.f;
        }
        public static implicit operator int(CommonActionParam2 p)
        {
            return p.i;
        }
        public static implicit operator bool(CommonActionParam2 p)
        {
            return p.b;
        }
        public static implicit operator Vec3(CommonActionParam2 p)
        {
            return p.v;
        }
        public static implicit operator Rot(CommonActionParam2 p)
        {
            return p.r;
        }
        public static implicit operator CommonActionParam2(int i)
        {
            return new CommonActionParam2() { i = i };
        }
        public static implicit operator CommonActionParam2(LFixed f)
        {
            return new CommonActionParam2() { f = f };
        }
        public static implicit operator CommonActionParam2(bool b)
        {
            return new CommonActionParam2() { b = b };
        }
        public static implicit operator CommonActionParam2(Vec3 v)
        {
            return new CommonActionParam2() { v = v };
        }
        public static implicit operator CommonActionParam2(Rot r)
        {
            return new CommonActionParam2() { r = r };
        }
    }
}
