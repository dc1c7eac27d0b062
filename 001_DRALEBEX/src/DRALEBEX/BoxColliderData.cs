/*
 * Serializes collider shapes to and from a binary stream as raw 64-bit fixed-point integers. Only
 * the x and z components are written, so Decode leaves each Vec3's y untouched. BoxColliderData
 * writes a flag and, only when it is set, the center and size. Quadrangle writes its four corners
 * in A, B, C, D order. Encode and Decode must keep the same field order, because the stream has no
 * tags or lengths.
 */
using System.IO;
namespace DRALEBEX
{
    public class BoxColliderData : IEncodable
    {
        public bool IsStatic;
        
        public Vec3 center;
        public Vec3 size;

        public BoxColliderData( )
        {

        }

        public void Decode( BinaryReader In )
        {
            this.IsStatic = In.ReadBoolean();
            // When the flag is false nothing more is read, so center and size keep whatever values
            // they already held.
            if (this.IsStatic)
            {
                this.center.x.L = In.ReadInt64();
                this.center.z.L = In.ReadInt64();

                this.size.x.L = In.ReadInt64();
                this.size.z.L = In.ReadInt64();
            }
        }

        public void Encode( BinaryWriter Out )
        {
            Out.Write( this.IsStatic );
            if(this.IsStatic)
            {
                Out.Write(this.center.x.L);
                Out.Write(this.center.z.L);

                Out.Write(this.size.x.L);
                Out.Write(this.size.z.L);
            }
        }
    }

        /// <summary>
        /// Not declared IEncodable, so it is read and written only by calling its own Decode and
        /// Encode.
        /// </summary>
        public class Quadrangle
        {
            public Vec3 localA;
            public Vec3 localB;
            public Vec3 localC;
            public Vec3 localD;

            public Quadrangle( )
            {
                
            }

            public void Decode( BinaryReader In )
            {
                this.localA.x.L = In.ReadInt64();
                this.localA.z.L = In.ReadInt64();
                this.localB.x.L = In.ReadInt64();
                this.localB.z.L = In.ReadInt64();
                this.localC.x.L = In.ReadInt64();
                this.localC.z.L = In.ReadInt64();
                this.localD.x.L = In.ReadInt64();
                this.localD.z.L = In.ReadInt64();
            }

            public void Encode( BinaryWriter Out )
            {
                Out.Write(this.localA.x.L);
                Out.Write(this.localA.z.L);
                Out.Write(this.localB.x.L);
                Out.Write(this.localB.z.L);
                Out.Write(this.localC.x.L);
                Out.Write(this.localC.z.L);
                Out.Write(this.localD.x.L);
                Out.Write(this.localD.z.L);
            }
        }
}
