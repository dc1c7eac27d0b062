/*
 * Holds the icon and the battle and win count texts for one hero row of a season record, assigned
 * in the Unity inspector.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class SeasonRecordItemHeroDesc : MonoBehaviour , IDisposable
    {
        public Image HeroIcon;
        public Text BattleCountNote;                             //次数
        public Text BattleCount;                                    //次数

        public Text WinNote;                                        //胜利
        public Text WinCount;                                       //胜利数

        bool mDisposed;

        /// <summary>
        /// Runs once, and later calls return straight away; each field is replaced by what
        /// TryDispose returns.
        /// </summary>
        public virtual void Dispose()
        {
            if(mDisposed)
            {
                return;
            }

            mDisposed = true;
            HeroIcon = DisposeExt.TryDispose(HeroIcon);
            BattleCountNote = DisposeExt.TryDispose(BattleCountNote);
            BattleCount = DisposeExt.TryDispose(BattleCount);
            WinNote = DisposeExt.TryDispose(WinNote);
            WinCount = DisposeExt.TryDispose(WinCount);
        }

        /// <summary>
        /// Unity calls this on destruction, which runs Dispose for the row.
        /// </summary>
        void OnDestroy()
        {
            Dispose();
        }
    }
}
