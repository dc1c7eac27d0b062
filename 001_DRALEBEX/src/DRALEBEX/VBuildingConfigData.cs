using System.IO;

namespace DRALEBEX
{
    /// <summary>
    /// One wall of a building: its four corners in the xz plane and the building's UniID, stored
    /// with the map's config data.
    /// </summary>
    public class VBuildingConfigData : IEncodable
    {
        public Vec3 a;
        public Vec3 b;
        public Vec3 c;
        public Vec3 d;
        public int ID;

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
