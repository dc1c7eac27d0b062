using System.IO;
using DRALEBEX;

namespace FastBuf
{
    /// <summary>
    /// One box of a building as its four corners in the xz plane, with the building's UniID.
    /// </summary>
    public class VBuildingConfigData : IEncodable
    {
        public int ID;
        public Vec3 a;
        public Vec3 b;
        public Vec3 c;
        public Vec3 d;

        public void Encode(BinaryWriter Out)
        {
            Out.Write(ID);
            StreamExt.WriteVecXZ(Out, ref a);
            StreamExt.WriteVecXZ(Out, ref b);
            StreamExt.WriteVecXZ(Out, ref c);
            StreamExt.WriteVecXZ(Out, ref d);
        }

        public void Decode(BinaryReader In)
        {
            ID = In.ReadInt32();
            StreamExt.ReadVecXZ(In, ref a);
            StreamExt.ReadVecXZ(In, ref b);
            StreamExt.ReadVecXZ(In, ref c);
            StreamExt.ReadVecXZ(In, ref d);
        }
    }
}
