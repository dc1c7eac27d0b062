/*
 * Shows the current debuff on a life bar as a name label and a slider of the time left. Init
 * resolves the DebuffArea children under the life bar object. Each UpdateSliderBar compares the
 * entity's debuff ID with the last one seen. It calls Hide when the ID becomes -1 and Show when it
 * changes to another ID, then refreshes the progress. Dispose releases the UI references once and
 * resets the stored ID.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    using X_Buff = TBL.X_Buff;

    /// <summary>
    /// 血条状态条
    /// </summary>
    public class LifeBarDebuffSlider : IDisposable
    {
        public GameObject mLifebarObj;
        private Slider mDebuffSlider;
        private Text mDebuffName;
        private Text mPlayerName;
        private GameObject mDebuffObj;
        private ViewEntity mGameEnity;
        /// <summary>
        /// Last debuff ID shown, with -1 meaning none. It starts at 0, so a first update with no
        /// debuff still runs Hide once.
        /// </summary>
        private int curDebuffId;
        private Func<bool> mUpdate;

        /// <summary>
        /// Must run before UpdateSliderBar, because UpdateProgress reads mLifebarObj without a null
        /// check.
        /// </summary>
        public void Init(GameObject lifebarObj, ViewEntity target)
        {
            mLifebarObj = lifebarObj;
            mDebuffSlider = lifebarObj.GetChildUIScript<Slider>("DebuffArea/DebuffBar");
            mDebuffName = lifebarObj.GetChildUIScript<Text>("DebuffArea/DebuffName");
            mGameEnity = target;
            mDebuffObj = lifebarObj.FindChildObj("DebuffArea");
        }

        /// <summary>
        /// 更新状态条
        /// </summary>
        public void UpdateSliderBar()
        {
            if (mGameEnity == null || mGameEnity.Model == null)
            {
                return;
            }

            HeroUiInfo uiInfo = mGameEnity.Model.UiInfo;

            // buff 状态由变成了无
            int buffID = uiInfo.DebuffId;
            if (buffID == -1)
            {
                if (curDebuffId != -1)
                {
                    curDebuffId = -1;
                    Hide();
                }
                return;
            }

            // buff 状态无变成了有
            if (curDebuffId != buffID)
            {
                curDebuffId = buffID;
                Show();
            }

            UpdateProgress();
        }

        private void UpdateProgress()
        {
            // Progress is written only while the life bar object itself is active.
            if (mLifebarObj.activeSelf)
            {
                HeroUiInfo uiInfo = mGameEnity.Model.UiInfo;
                float fullDebuffDuring = uiInfo.DebuffDuring;
                float remainder = (fullDebuffDuring - uiInfo.DebuffElapsedTime);
                if (fullDebuffDuring != 0)
                {
                    if (null != mDebuffSlider)
                    {
                        // Gives the fraction of time remaining: a 5 second debuff with 2 seconds
                        // elapsed sets the slider to 0.6.
                        mDebuffSlider.value = remainder / fullDebuffDuring;
                    }
                }
                else
                {
                    if (null != mDebuffSlider)
                    {
                        // A zero duration would divide by zero, so the slider is emptied instead.
                        mDebuffSlider.value = 0;
                    }
                }
            }
        }

        public void Show()
        {
            if (null != mDebuffObj)
            {
                mDebuffObj.gameObject.SetActive2(true);
            }
            if (null != mDebuffSlider)
            {
                mDebuffSlider.gameObject.SetActive2(true);
            }
            // Show and Hide swap visibility between the player name and the debuff visuals: Show
            // hides the name, Hide shows it again.
            if (null != mPlayerName)
            {
                mPlayerName.gameObject.SetActive2(false);
            }
            if (null != mDebuffName)
            {
                mDebuffName.gameObject.SetActive2(true);
                X_Buff.Data.Values buffData;
                // buff_name is a string ID resolved through GetStringById. An unknown buff, or an
                // ID of 0 or less, leaves the label empty.
                if (X_Buff.Data.map.TryGetValue(curDebuffId, out buffData))
                {
                    if (buffData.buff_name > 0)
                    {
                        mDebuffName.text = buffData.buff_name.GetStringById();
                    }
                    else
                    {
                        mDebuffName.text = string.Empty;
                    }
                }
                else
                {
                    mDebuffName.text = string.Empty;
                }
            }
        }

        public void Hide()
        {
            if (null != mDebuffObj)
            {
                mDebuffObj.gameObject.SetActive2(false);
            }
            if (null != mDebuffSlider)
            {
                mDebuffSlider.gameObject.SetActive2(false);
            }
            if (null != mPlayerName)
            {
                mPlayerName.gameObject.SetActive2(true);
            }
            if (null != mDebuffName)
            {
                mDebuffName.gameObject.SetActive2(false);
            }
        }


        #region IDisposable Support

        bool mDispose;

        public virtual void Dispose()
        {
            if (mDispose)
                return;
            mDispose = true;

            mLifebarObj = mLifebarObj.TryDispose();
            mDebuffSlider = mDebuffSlider.TryDispose();
            mDebuffName = mDebuffName.TryDispose();
            mPlayerName = mPlayerName.TryDispose();
            mDebuffObj = mDebuffObj.TryDispose();
            curDebuffId = -1;
            mGameEnity = null;
        }
        #endregion
    }
}
