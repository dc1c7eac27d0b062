using System.Collections.Generic;
using System.IO;

namespace DRALEBEX
{
    /// <summary>
    /// The walls of one building, written as a count followed by each wall.
    /// </summary>
    public class VBuildingConfigDataList : List<VBuildingConfigData>
    {
        public void Encode(BinaryWriter Out)
        {
            Out.Write(Count);
            for (int i = 0; i < Count; ++i)
            {
                this[i].Encode(Out);
            }
        }

        public void Decode(BinaryReader In)
        {
            Clear();
            int count = In.ReadInt32();
            for (int i = 0; i < count; ++i)
            {
                VBuildingConfigData data = new VBuildingConfigData();
                data.Decode(In);
                Add(data);
            }
        }
    }
}
