/*
 * Holds the inspector-assigned references of one skin list item for other code to fill in. These
 * include owned and inactive notes, the red pointer, hero state, skin image, name, lock,
 * descriptions, the limited-time note, and left and right price widgets. Dispose is virtual, so a
 * derived class may override it. OnDestroy calls it, so destroying the GameObject releases the
 * fields it lists.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace DRALEBEX
{
    public class HeroSkinListItemDesc : MonoBehaviour, IDisposable
    {
        public Text mGettedNote;
        public Text mHeroUnActiveNote;
        public GameObject mRedPointer;
        //主角状态
        public GameObject PriceZone;
        public Text HeroStateNote;
        public Image HeroState;
        public Text PriceDiscountNote;
        public GameObject PriceDiscountObj;
        //皮肤图标
        public Image mSkinImage;
        public GameObject SelectedTag;
        //名称
        public Text Name;
        //锁定
        public GameObject LockIcon;
        //描述
        public Text Discription;
        public Text Discription1;
        //限时折扣
        public GameObject LimitedTimeNoteObj;
        public Text LimitedTimeNote;
        //主角价格
        public GameObject mLeftPrice;
        public GameObject mRightPrice;
        public Image LeftPriceImg;
        public Image RightPriceImg;
        public Text LeftPriceText;
        public Text RightPriceText;

        bool mDisposed = false;

        public virtual void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            // The flag is set before any field is released. Any later call, including the one from
            // OnDestroy, therefore returns at the guard.
            mDisposed = true;
            mGettedNote = mGettedNote.TryDispose();
            mHeroUnActiveNote = mHeroUnActiveNote.TryDispose();
            mRedPointer = mRedPointer.TryDispose();
            PriceZone = PriceZone.TryDispose();
            HeroStateNote = HeroStateNote.TryDispose();
            HeroState = HeroState.TryDispose();
            mSkinImage = mSkinImage.TryDispose();
            Discription = Discription.TryDispose();
            Discription1 = Discription1.TryDispose();
            SelectedTag = SelectedTag.TryDispose();
            Name = Name.TryDispose();
            mLeftPrice = mLeftPrice.TryDispose();
            mRightPrice = mRightPrice.TryDispose();
            LeftPriceImg = LeftPriceImg.TryDispose();
            RightPriceImg = RightPriceImg.TryDispose();
            LeftPriceText = LeftPriceText.TryDispose();
            RightPriceText = RightPriceText.TryDispose();
        }

        /// <summary>
        /// Ties release to the GameObject's destruction, so an explicit Dispose is optional.
        /// </summary>
        void OnDestroy()
        {
            Dispose();
        }
    }
}
