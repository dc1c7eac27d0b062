using System.Collections.Generic;
using System.IO;

namespace DRALEBEX
{
    /// <summary>
    /// Building walls by building UniID, filled from the scene's VBuildingCtrl list and stored with
    /// the map's config data: a count of buildings, then each id and its walls.
    /// </summary>
    public class VBuildingConfigDataMap
    {
        public Dictionary<int, VBuildingConfigDataList> mMap = new Dictionary<int, VBuildingConfigDataList>();

        /// <summary>
        /// The building's wall list, made empty on first use.
        /// </summary>
        public VBuildingConfigDataList MakeList(int id)
        {
            VBuildingConfigDataList list;
            if (!mMap.TryGetValue(id, out list))
            {
                list = new VBuildingConfigDataList();
                mMap.Add(id, list);
            }
            return list;
        }

        public void Clear()
        {
            mMap.Clear();
        }

        public void Encode(BinaryWriter Out)
        {
            Out.Write(mMap.Count);
            foreach (KeyValuePair<int, VBuildingConfigDataList> pair in mMap)
            {
                Out.Write(pair.Key);
                pair.Value.Encode(Out);
            }
        }

        public void Decode(BinaryReader In)
        {
            Clear();
            int count = In.ReadInt32();
            for (int i = 0; i < count; ++i)
            {
                int id = In.ReadInt32();
                MakeList(id).Decode(In);
            }
        }
    }
}
