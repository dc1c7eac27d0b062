using System.Collections.Generic;
using System.IO;

namespace FastBuf
{
    /// <summary>
    /// The boxes of every building, by the building's UniID. Saved with the born-position data in
    /// the order of the ids.
    /// </summary>
    public class VBuildingConfigDataMap
    {
        public SortedDictionary<int, VBuildingConfigDataList> mMap = new SortedDictionary<int, VBuildingConfigDataList>();

        public void Clear()
        {
            mMap.Clear();
        }

        public VBuildingConfigDataList MakeList(int id)
        {
            VBuildingConfigDataList L;
            if (!mMap.TryGetValue(id, out L))
            {
                L = new VBuildingConfigDataList();
                mMap.Add(id, L);
            }
            return L;
        }

        public void Encode(BinaryWriter Out)
        {
            Out.Write(mMap.Count);
            foreach (var kv in mMap)
            {
                Out.Write(kv.Key);
                Out.Write(kv.Value.Count);
                for (int i = 0, cnt = kv.Value.Count; i < cnt; ++i)
                {
                    kv.Value[i].Encode(Out);
                }
            }
        }

        public void Decode(BinaryReader In)
        {
            mMap.Clear();
            int count = In.ReadInt32();
            for (int i = 0; i < count; ++i)
            {
                VBuildingConfigDataList L = MakeList(In.ReadInt32());
                int n = In.ReadInt32();
                for (int j = 0; j < n; ++j)
                {
                    VBuildingConfigData R = new VBuildingConfigData();
                    R.Decode(In);
                    L.Add(R);
                }
            }
        }
    }
}
