using System.IO;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// Binary form of the vectors: the engine's Vector3 as three floats, Vec3 as three raw LFixed (x, y, z), the ground-plane form as
    /// x and z only.
    /// </summary>
    public static class StreamExt
    {
        public static void WriteVector3(this BinaryWriter Out, ref Vector3 v)
        {
            Out.Write(v.x);
            Out.Write(v.y);
            Out.Write(v.z);
        }

        public static void ReadVector3(this BinaryReader In, ref Vector3 v)
        {
            v.x = In.ReadSingle();
            v.y = In.ReadSingle();
            v.z = In.ReadSingle();
        }

        public static void WriteVec3(this BinaryWriter Out, ref Vec3 v)
        {
            Out.Write(v.x.L);
            Out.Write(v.y.L);
            Out.Write(v.z.L);
        }

        public static void ReadVec3(this BinaryReader In, ref Vec3 v)
        {
            v.x.L = In.ReadInt64();
            v.y.L = In.ReadInt64();
            v.z.L = In.ReadInt64();
        }

        public static void WriteVecXZ(this BinaryWriter Out, ref Vec3 v)
        {
            Out.Write(v.x.L);
            Out.Write(v.z.L);
        }

        public static void ReadVecXZ(this BinaryReader In, ref Vec3 v)
        {
            v.x.L = In.ReadInt64();
            v.z.L = In.ReadInt64();
        }
    }
}
