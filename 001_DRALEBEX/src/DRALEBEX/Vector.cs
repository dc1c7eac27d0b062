/*
 * Value types for binary serialization: a fixed-point 3D vector that converts to and from Vec3 and
 * encodes to comma-separated text, and a float RGBA color that converts implicitly to and from
 * UnityEngine.Color.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace DRALEBEX
{
	/// <summary>
	/// Vector 可以被序列化内部分别保存3个定点数
	/// 不直接使用Vector3的原因是，该类
	/// 不是内建的，而是来自UnityEngine dll文件的,会增加序列化的复杂度,因此封装此结构体
	/// 用于内部的序列化和反序列化
	/// </summary>
	[StructLayout (LayoutKind.Sequential, Size = 1)]
	[Serializable]
	public struct Serializable_Vector3 : IEquatable<Serializable_Vector3> , IComparable<Serializable_Vector3>
	{
        public Serializable_Vector3(LFixed x, LFixed y, LFixed z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Serializable_Vector3(Vec3 v)
        {
            this.x = v.x;
            this.y = v.y;
            this.z = v.z;
        }

		public static Serializable_Vector3 zero = new Serializable_Vector3(LFixed.zero,LFixed.zero,LFixed.zero);
        public LFixed x { get; set; }
        public LFixed y { get; set; }
        public LFixed z { get; set; }

        public Vec3 Get()
        {
            return new Vec3(this.x, this.y, this.z);
        }

        public void Set(Vec3 v)
        {
            this.x = v.x;
            this.y = v.y;
            this.z = v.z;
        }

		public override string ToString ()
		{
			return string.Format("{0},{1},{2}",x,y,z);
		}
        /// <summary>
        /// Produces the same text as ToString; Decode reads it back when LFixed.Parse accepts
        /// LFixed's string form.
        /// </summary>
        public string Encode()
        {
            return string.Format("{0},{1},{2}", x, y, z);
        }

        /// <summary>
        /// Needs at least three comma-separated parts, e.g. "1,2,3"; extra parts are ignored and
        /// fewer throw.
        /// </summary>
        public static Serializable_Vector3 Decode(string msg)
        {
            string[] parts = msg.Split(',');

            LFixed x = LFixed.Parse(parts[0]);
            LFixed y = LFixed.Parse(parts[1]);
            LFixed z = LFixed.Parse(parts[2]);

            return new Serializable_Vector3(x, y, z);
        }

		public bool Equals(Serializable_Vector3 other)
        {
            return this.x == other.x && this.y == other.y && this.z == other.z;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is Serializable_Vector3))
            {
                return false;
            }
            Serializable_Vector3 other = (Serializable_Vector3)obj;
            return Equals(other);
        }
        public override int GetHashCode()
        {
            // Summing the component hashes keeps equal vectors hashing alike, but permutations
            // such as (1,2,3) and (3,2,1) also collide.
            return x.GetHashCode() + y.GetHashCode() + z.GetHashCode();
        }

		public int CompareTo(Serializable_Vector3 other)
		{
			// Orders by x, then y, then z; e.g. (1,5,0) sorts before (2,0,0).
			if (this.x != other.x) return this.x < other.x ? -1 : 1;
			if (this.y != other.y) return this.y < other.y ? -1 : 1;
			if (this.z != other.z) return this.z < other.z ? -1 : 1;
			return 0;
		}


	}
    #region 需要可序列化的颜色类型
    [Serializable]
	public struct Serializable_Color
	{
		public float r, g, b, a;

		public Serializable_Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

        /// <summary>
        /// Both conversions copy the four float channels unchanged.
        /// </summary>
        public static implicit operator UnityEngine.Color(Serializable_Color c)
		{
			return new UnityEngine.Color(c.r, c.g, c.b, c.a);
		}

        public static implicit operator Serializable_Color(UnityEngine.Color c)
		{
			return new Serializable_Color(c.r, c.g, c.b, c.a);
		}
	}
    #endregion
}
