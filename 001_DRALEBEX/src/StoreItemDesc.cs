/*
 * Component that holds references to an item entry's icon, price, name, sell-out and background
 * elements, plus a CanvasGroup, through public fields. It releases them once, through Dispose or
 * when Unity destroys the GameObject.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DRALEBEX;

public class StoreItemDesc : MonoBehaviour , IDisposable
{
    public Image mItemImg;
    public Image mPriceImg;
    public Text mPriceText;
    public Text mInitPriceText;
    public Text mItemName;
    public Text mDayText;
    public Image mDayTips;
    public Image mNewTips;
    public Text mTimeLimitText;
    public GameObject mItemNameView;
    public GameObject mSellOutView;
    public Text mSellOutText;
    public CanvasGroup mAlphaView;
    public GameObject mNormalBg;
    public GameObject mSpecialBg;
    public Text mCount;
    public GameObject mPriceView;
    /// <summary>
    /// Set on the first Dispose, so any repeat call returns without touching the fields.
    /// </summary>
    private bool mIsDisposed = false;
    /// <summary>
    /// Declared virtual so that a subclass can override it. Each field is replaced by whatever
    /// TryDispose returns.
    /// </summary>
    public virtual void Dispose(){
        if (mIsDisposed){
            return;
        }
        mIsDisposed = true;
        mItemImg = mItemImg.TryDispose();
        mPriceImg = mPriceImg.TryDispose();
        mPriceText = mPriceText.TryDispose();
        mItemName = mItemName.TryDispose();
        mDayText = mDayText.TryDispose();
        mDayTips = mDayTips.TryDispose();
        mNewTips = mNewTips.TryDispose();
        mTimeLimitText = mTimeLimitText.TryDispose();
        mItemNameView = mItemNameView.TryDispose();
        mInitPriceText = mInitPriceText.TryDispose();
        mSellOutView = mSellOutView.TryDispose();
        mSellOutText = mSellOutText.TryDispose();
        mAlphaView = mAlphaView.TryDispose();
        mNormalBg = mNormalBg.TryDispose();
        mSpecialBg = mSpecialBg.TryDispose();
        mCount = mCount.TryDispose();
        mPriceView = mPriceView.TryDispose();
    }
    /// <summary>
    /// Unity calls this on destruction, which releases the references if Dispose was not called
    /// before.
    /// </summary>
    void OnDestroy()
    {
        Dispose();
    }
}
