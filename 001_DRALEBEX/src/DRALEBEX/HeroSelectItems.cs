/*
 * A MonoBehaviour that holds inspector-assigned references for one entry in a hero or skin
 * selection list: tip, selection borders, portrait, name and an attribute panel with two
 * label/value pairs. Other code, such as HeroSelectSkinMenuController, shows and hides these
 * parts, and this component only releases them. Dispose runs once because of mIsDisposed, and
 * OnDestroy calls it so teardown also happens when Unity destroys the object.
 */
using DG.Tweening;
using System;
using proto;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class HeroSelectItems : MonoBehaviour ,IDisposable
    {
        public Image HeroTip;
        public GameObject Selected;
        public GameObject SelectedBorder;
        public GameObject HeroBorder;
        public Image mHeroImg;
        public Text mHeroName;
        public Text mHeroTipNote;
        /// <summary>
        /// The attribute panel that HeroSelectSkinMenuController turns on only for the clicked
        /// entry, and only when that skin has a bonus.
        /// </summary>
        public GameObject mAttruibuteObj;
        public GameObject mAttributeCon1;
        public GameObject mAttributeCon2;
        public Text mAttruibuteText;
        public Text mAttruibuteValue;
        public Text mAttruibuteText1;
        public Text mAttruibuteValue1;
        public GameObject UnActiveTag;
        public GameObject CanNoteSelectTag;
        public GameObject Content;

        public Image Frame;
        public Image HeroIcon;

        public bool bRegisterEventState = false;
        public bool bCanSelect = true;

        private bool mIsDisposed = false;

        public virtual void Dispose()
        {
            // Makes a second call do nothing, for example an explicit Dispose followed later by
            // OnDestroy.
            if (mIsDisposed)
            {
                return;
            }

            mIsDisposed = true;

            // Each field is overwritten with what TryDispose returns; UnActiveTag,
            // CanNoteSelectTag, Content, Frame, HeroIcon and mHeroTipNote are not passed through
            // it here.
            HeroTip        = HeroTip.TryDispose();
            Selected       = Selected.TryDispose();
            SelectedBorder = SelectedBorder.TryDispose();
            HeroBorder     = HeroBorder.TryDispose();
            mHeroImg       = mHeroImg.TryDispose();
            mHeroName      = mHeroName.TryDispose();
            mAttruibuteValue  = mAttruibuteValue.TryDispose();
            mAttruibuteText   = mAttruibuteText.TryDispose();
            mAttruibuteObj    = mAttruibuteObj.TryDispose();
            mAttruibuteText1  = mAttruibuteText1.TryDispose();
            mAttruibuteValue1 = mAttruibuteValue1.TryDispose();
            mAttributeCon1    = mAttributeCon1.TryDispose();
            mAttributeCon2    = mAttributeCon2.TryDispose();
}

        void OnDestroy()
        {
            Dispose();
        }
    }
}
