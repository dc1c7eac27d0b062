/*
 * Holds inspector-assigned references for one recharge list entry, along with its item id, count,
 * price and money type. It releases its UI references once, either through Dispose or when Unity
 * destroys the component.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace DRALEBEX
{
    public class RechargeListItemDesc : MonoBehaviour, IDisposable
    {

        #region Inspector
        public GameObject RechargeItem;
        public int RechargeItemCount;
        public float RechargeItemPrice;
        public string RechargeItemID;
        public string MoneyType;

        public Text mPresentTokens;
        public Text mItemPrice;
        public Text mTokensCnt;
        public Image mCommodityIcon;
        public Text mLabelText;
        public Image mLabelIcon;
        /// <summary>
        /// 礼包图标
        /// </summary>
        public Image ItemIcon;
        #endregion

        /// <summary>
        /// Guards Dispose, so a direct call followed by OnDestroy releases the references only
        /// once.
        /// </summary>
        private bool mDisposed = false;

        public virtual void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;

            RechargeItem = RechargeItem.TryDispose();                          
            mPresentTokens = mPresentTokens.TryDispose();  
            mItemPrice = mItemPrice.TryDispose();             
            mTokensCnt = mTokensCnt.TryDispose();      
            mCommodityIcon = mCommodityIcon.TryDispose();     
            mLabelText = mLabelText.TryDispose();     
            mLabelIcon = mLabelIcon.TryDispose();     
        }

        /// <summary>
        /// Unity calls OnDestroy when the object is destroyed, and it leads into the same guarded
        /// Dispose.
        /// </summary>
        void OnDestroy()
        {
            Dispose();
        }
    }
}
