/*
 * Shows the player's bomb count on a life bar through a pooled note prefab. The first ShowNote
 * takes the prefab from the VMCache pool, parents it under the life bar with zeroed position and
 * unit scale, and marks it as added. Later calls only pass the count on to its LifeBarBombNote.
 * Hide returns the object to the pool and clears the state, so the next ShowNote fetches the
 * prefab again.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 玩家当前炸弹数量
    /// </summary>
    public class LifeBarBombCountNote : IDisposable
    {
        private GameObject mLifeBar;
        private GameObject noteGo;
        private bool bAdd;
        LifeBarBombNote mBombNoteCom = null;

        public LifeBarBombCountNote(GameObject lifeBar)
        {
            mLifeBar = lifeBar;
            Init();
        }

        private void Init()
        {
            noteGo = null;
            bAdd = false;
            mBombNoteCom = null;
        }

        public void ShowNote(int count, int maxCount)
        {
            // bAdd limits the pool fetch to one per shown note; if the pool yields nothing, the
            // call returns and the next ShowNote tries again.
            if (!bAdd)
            {
                var vmCache = SimpleSingleton<VMCache>.Instance;
                noteGo = vmCache.GetFromPool(UIPanelPrefabPathConfig.UI_LIFEBAT_ITEM_BOMBNOTE);
                if (noteGo == null)
                {
                    return;
                }
                mBombNoteCom = noteGo.GetComponent<LifeBarBombNote>();
                noteGo.transform.SetParent(mLifeBar.transform);
                noteGo.SetActive2(true);
                noteGo.transform.localPosition = Vector3.zero;
                noteGo.transform.localScale = Vector3.one;
                bAdd = true;
            }
            if (mBombNoteCom != null)
            {
                mBombNoteCom.ShowNote(count, maxCount);
            }
        }

        public void Hide()
        {
            if (noteGo != null && bAdd)
            {
                var vmCache = SimpleSingleton<VMCache>.Instance;
                vmCache.PutToPool(noteGo,false);
                noteGo.transform.SetParent(null);
                noteGo.transform.localPosition = Vector3.zero;
                noteGo.transform.localScale = Vector3.one;
                noteGo.SetActive2(false);
                noteGo = null;
                bAdd = false;
            }

            if (mBombNoteCom != null)
            {
                mBombNoteCom.Hide();
            }
            mBombNoteCom = null;
        }

        #region IDisposable Support

        bool mDispose;

        /// <summary>
        /// Dispose only drops references and hands nothing back to the pool, so Hide has to run
        /// first for the note object to be returned.
        /// </summary>
        public virtual void Dispose()
        {
            if (mDispose)
                return;
            mDispose = true;
            mLifeBar = null;
            bAdd = false;
            mBombNoteCom = null;
            noteGo = null;
        }

        #endregion
    }
}
