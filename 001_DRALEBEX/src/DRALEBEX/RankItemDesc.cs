/*
 * Holds the widget references for one rank list row, filled in the Unity inspector, and releases
 * them through Dispose.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class RankItemDesc : MonoBehaviour ,IDisposable
    {
        public Image LevelIcon;
        public Image PlayerIcon;
        public Image RankIcon;
        public Text PlayerName;
        public Text RankLevel;
        public GameObject BtnAddFriend;

        public Text LevelText;
        public Text RankName;
        public Text StarCount;
        public Text RankNote;

        bool mDisposed;

        /// <summary>
        /// The flag turns repeated calls into no-ops; each released field is replaced by what
        /// TryDispose returns.
        /// </summary>
        public virtual void Dispose()
        {
            if(mDisposed)
            {
                return;
            }

            mDisposed = true;
            LevelIcon = DisposeExt.TryDispose(LevelIcon);
            PlayerIcon = DisposeExt.TryDispose(PlayerIcon);
            PlayerName = DisposeExt.TryDispose(PlayerName);
            RankLevel = DisposeExt.TryDispose(RankLevel);
            RankName = DisposeExt.TryDispose(RankName);
            StarCount = DisposeExt.TryDispose(StarCount);
            LevelText = DisposeExt.TryDispose(LevelText);
            BtnAddFriend = DisposeExt.TryDispose(BtnAddFriend);
        }

        /// <summary>
        /// Unity calls this when the object is destroyed, so destroying the row also runs Dispose.
        /// </summary>
        void OnDestroy()
        {
            Dispose();
        }
    }
}
