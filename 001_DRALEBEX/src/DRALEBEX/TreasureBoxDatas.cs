using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// The items of the reward being shown (box, mail, gift): filled by whoever got them, read by
    /// the reward panels.
    /// </summary>
    public class TreasureBoxDatas : SimpleSingleton<TreasureBoxDatas>
    {
        public List<ItemdataInfo> mItemdataInfo = new List<ItemdataInfo>();
    }
}
