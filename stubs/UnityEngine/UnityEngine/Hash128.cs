// Stand-in of the Unity engine: Hash128.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Hash128 : IEquatable<Hash128>
	{
		ulong u64_0;
		ulong u64_1;

		public Hash128(uint u32_0, uint u32_1, uint u32_2, uint u32_3)
		{
			u64_0 = ((ulong)u32_1 << 32) | u32_0;
			u64_1 = ((ulong)u32_3 << 32) | u32_2;
		}

		public bool isValid { get { return u64_0 != 0 || u64_1 != 0; } }

		public static Hash128 Parse(string hashString)
		{
			Hash128 h = new Hash128();
			if (string.IsNullOrEmpty(hashString)) return h;
			string s = hashString.PadRight(32, '0');
			h.u64_0 = ReadLE(s, 0);
			h.u64_1 = ReadLE(s, 16);
			return h;
		}

		static ulong ReadLE(string s, int at)
		{
			ulong v = 0;
			for (int i = 0; i < 8; i++) v |= (ulong)Convert.ToByte(s.Substring(at + i * 2, 2), 16) << (8 * i);
			return v;
		}

		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder(32);
			for (int i = 0; i < 8; i++) sb.Append(((byte)(u64_0 >> (8 * i))).ToString("x2"));
			for (int i = 0; i < 8; i++) sb.Append(((byte)(u64_1 >> (8 * i))).ToString("x2"));
			return sb.ToString();
		}

		public static bool operator ==(Hash128 a, Hash128 b) { return a.Equals(b); }
		public static bool operator !=(Hash128 a, Hash128 b) { return !a.Equals(b); }
		public bool Equals(Hash128 other) { return u64_0 == other.u64_0 && u64_1 == other.u64_1; }
		public override bool Equals(object obj) { return obj is Hash128 && Equals((Hash128)obj); }
		public override int GetHashCode() { return u64_0.GetHashCode() ^ u64_1.GetHashCode(); }
	}
}
