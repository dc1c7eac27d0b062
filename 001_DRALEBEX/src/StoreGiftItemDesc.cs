/*
 * Component that holds references to a gift entry's images, texts and objects through public
 * fields, and releases each of them once. Dispose can be called directly, and Unity also triggers
 * it through OnDestroy when the GameObject is destroyed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DRALEBEX;

public class StoreGiftItemDesc : MonoBehaviour , IDisposable
{
    public Image mGiftImage;
    public Image mBigGiftImage;
    public Image mGoldImage;
    public Image mDiamendImage;
    public Image mDaytips;
    public Text mDatText;
    public Text mGiftName;
    public Text mGiftDesc;
    public Text mGoldText;
    public Text mInitGoldText;
    public Text mDiamendText;
    public Image mNewTips;
    public Text mTimeLimitText;
    public GameObject mGiftNameView;
    public GameObject mBuyImg;
    public GameObject mRefreshImg;
    public GameObject mRefreshObj;

    /// <summary>
    /// Set on the first Dispose, so any later call returns at once.
    /// </summary>
    private bool mIsDisposed = false;
    /// <summary>
    /// Declared virtual so that a subclass can override it. A repeat call, including the one from
    /// OnDestroy, stops at the flag check.
    /// </summary>
    public virtual void Dispose(){
        if (mIsDisposed){
            return;
        }
        mIsDisposed = true;
        mGiftImage = mGiftImage.TryDispose();
        mGoldImage = mGoldImage.TryDispose();
        mDiamendImage = mDiamendImage.TryDispose();
        mDaytips = mDaytips.TryDispose();
        mDatText = mDatText.TryDispose();
        mGiftName = mGiftName.TryDispose();
        mGiftDesc = mGiftDesc.TryDispose();
        mGoldText = mGoldText.TryDispose();
        mDiamendText = mDiamendText.TryDispose();
        mNewTips = mNewTips.TryDispose();
        mTimeLimitText = mTimeLimitText.TryDispose();
        mGiftNameView = mGiftNameView.TryDispose();
        mInitGoldText = mInitGoldText.TryDispose();
        mBuyImg = mBuyImg.TryDispose();
        mRefreshImg = mRefreshImg.TryDispose();
        mRefreshObj = mRefreshObj.TryDispose();
        mBigGiftImage = mBigGiftImage.TryDispose();
    }
    /// <summary>
    /// Unity calls this when the GameObject is destroyed, which releases the references if no one
    /// called Dispose earlier.
    /// </summary>
    void OnDestroy()
    {
        Dispose();
    }
}
