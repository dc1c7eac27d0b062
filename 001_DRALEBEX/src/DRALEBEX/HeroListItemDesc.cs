/*
 * Holds the inspector-assigned references of a hero list entry: name, red tag, new tag and its
 * text, lock and occupation tags, and state sprites. Dispose releases them once, guarded by
 * mDispose, and OnDestroy calls it automatically.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace DRALEBEX
{
    public class HeroListItemDesc : MonoBehaviour, IDisposable
    {
        public Text mHeroName;
        public GameObject mRedTag;
        public Image mNewTag;
        /// <summary>
        /// 标记文字
        /// </summary>
        public Text mNewTagText;
        public GameObject mLockTag;
        public Image mOccupationTag;
        public Sprite[] mHeroStateIcon;
        bool mDispose = false;
        public void Dispose()
        {
            if (!mDispose)
            {
                mDispose = true;
                mHeroName = mHeroName.TryDispose();
                mRedTag = mRedTag.TryDispose();
                mNewTag = mNewTag.TryDispose();
                mNewTagText = mNewTagText.TryDispose();
                mLockTag = mLockTag.TryDispose();
                mOccupationTag = mOccupationTag.TryDispose();
                // The sprite array is passed to TryDispose as a whole, like the single references
                // above it.
                mHeroStateIcon = mHeroStateIcon.TryDispose();
            }
        }

        void OnDestroy()
        {
            Dispose();
        }
    }
}
