/*
 * Holds the fixed item ids of the four treasure chests, including the one used during the guide,
 * and tells whether an id is one of them.
 */
using UnityEngine;
using System;
using dataconfig;

namespace DRALEBEX
{
    public class TreasureChestModel : SimpleSingleton<TreasureChestModel>, IDisposable
    {
        private bool mDisposed;

        public readonly int SliverBoxID = 8401;
        public readonly int GoldBoxID = 8402;
        public readonly int CrystalBoxID = 8403;
        public readonly int GuideSilverBoxID = 8400;

        /// <summary>
        /// Returns true for any of the four chest ids and false for every other id.
        /// </summary>
        public bool IsTreasureChest(int id)
        {
            if (id == SliverBoxID || id == GoldBoxID || id == GuideSilverBoxID || id == CrystalBoxID)
            {
                return true;
            }
            return false;
        }

        public void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;
        }
    }
}
