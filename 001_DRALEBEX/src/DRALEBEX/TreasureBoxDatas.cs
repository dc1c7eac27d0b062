using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// The items of the reward being shown (box, mail, gift): filled by whoever got them, read by
    /// the reward panels.
    /// </summary>
    public class TreasureBoxDatas
    {
        private static TreasureBoxDatas sInstance = null;

        public static TreasureBoxDatas Instance
        {
            get
            {
                if (null == sInstance)
                {
                    sInstance = new TreasureBoxDatas();
                }

                return sInstance;
            }
        }

        public List<ItemdataInfo> mItemdataInfo = new List<ItemdataInfo>();
    }
}
