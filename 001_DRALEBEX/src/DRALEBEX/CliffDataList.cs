using System.Collections.Generic;
using System.IO;

namespace DRALEBEX
{
    /// <summary>
    /// 悬崖数据列表，随出生点信息一起存取；KPhys.CheckCliff在其中查找
    /// </summary>
    public class CliffDataList : List<CliffUnitData>
    {
        public void Encode(BinaryWriter Out)
        {
            // The count is written first, so Decode knows how many entries to read.
            Out.Write(Count);
            for (int i = 0; i < Count; ++i)
            {
                this[i].Encode(Out);
            }
        }

        public void Decode(BinaryReader In)
        {
            // Decode replaces the list's contents instead of appending to them.
            Clear();
            int count = In.ReadInt32();
            for (int i = 0; i < count; ++i)
            {
                CliffUnitData cud = new CliffUnitData();
                cud.Decode(In);
                Add(cud);
            }
        }
    }
}
