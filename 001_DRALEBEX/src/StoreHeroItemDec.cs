/*
 * Component that holds references to a hero or skin entry's image, name, price and button elements
 * through public fields, and releases them once. Dispose can be called directly, and Unity also
 * triggers it through OnDestroy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DRALEBEX;

public class StoreHeroItemDec : MonoBehaviour , IDisposable
{
    public Image mHeroImage;
    public Text mBuyBtnText;
    public Text mGoldPrice; //英雄：金币价格；皮肤：原价
    public Text mDiamendPrice;  //英雄：钻石价格；皮肤：折扣
    public Text mDayText;
    public Text mHeroNormalName;
    public Text mHeroSpecialName;
    public Image mHeroTips;
    public Image mHeroTime;
    public Image mGoldimg;
    public Image mDiamendImg;
    public Image mNewTips;
    public GameObject mSpecialPanel;
    public GameObject mNormalPanel;
    public GameObject mLine;
    public GameObject mOnePricePanel;
    public GameObject mHeroNameView;
    public GameObject mBuyBtn;
    public GameObject mLimiteBtn;
    public Text mBuytext;
    public Text mLimiteText;
    public GameObject mHeroNameNormalBg;
    public GameObject mHeroNameOwnerBg;

    /// <summary>
    /// Set on the first Dispose, so a second call, such as the one from OnDestroy after an explicit
    /// Dispose, returns at once.
    /// </summary>
    private bool mIsDisposed = false;
    /// <summary>
    /// Declared virtual so that a subclass can override it. Each field below is replaced by
    /// whatever TryDispose returns.
    /// </summary>
    public virtual void Dispose(){
        if (mIsDisposed){
            return;
        }
        mIsDisposed = true;
        mHeroImage = mHeroImage.TryDispose();
        mBuyBtnText = mBuyBtnText.TryDispose();
        mGoldPrice = mGoldPrice.TryDispose();
        mDiamendPrice = mDiamendPrice.TryDispose();
        mDayText = mDayText.TryDispose();
        mHeroNormalName = mHeroNormalName.TryDispose();
        mHeroSpecialName = mHeroSpecialName.TryDispose();
        mHeroTips = mHeroTips.TryDispose();
        mHeroTime = mHeroTime.TryDispose();
        mGoldimg = mGoldimg.TryDispose();
        mDiamendImg = mDiamendImg.TryDispose();
        mNewTips = mNewTips.TryDispose();
        mSpecialPanel = mSpecialPanel.TryDispose();
        mNormalPanel = mNormalPanel.TryDispose();
        mLine = mLine.TryDispose();
        mOnePricePanel = mOnePricePanel.TryDispose();
        mHeroNameView = mHeroNameView.TryDispose();
    }
    /// <summary>
    /// Unity calls this on destruction, so the references are still released when no one called
    /// Dispose.
    /// </summary>
    void OnDestroy()
    {
        Dispose();
    }
}
