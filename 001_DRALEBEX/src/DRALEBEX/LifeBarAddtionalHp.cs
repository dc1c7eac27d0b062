/*
 * Draws an extra shield segment on a life bar. Each Update reads the entity's armor and max HP and
 * shows the shield image only while armor is above zero. It places the image where the slider's
 * fill ends and sets the image's fill to armor as a share of max HP. OnHide and OnDestory drop the
 * image, slider and entity references, and Dispose drops the image and slider once. Update reads
 * these fields without checks, so it must not run after any of them.
 */
using System;
using UnityEngine.UI;

namespace DRALEBEX
{
    /// <summary>
    ///  血条附加生命护盾条
    /// </summary>
    public class LifeBarAddtionalHp : IDisposable
    {
        Image mAddtionalHp;
        ViewEntity mViewEntity;
        Slider mBarSlider;
        float mOldOffsetX;

        bool mDispose;

        public LifeBarAddtionalHp(ViewEntity view, Slider barSlider, Image lifeBarObj)
        {
            this.mViewEntity = view;
            this.mAddtionalHp = lifeBarObj;
            this.mBarSlider = barSlider;
        }

        public void Update()
        {
            HeroUiInfo uiInfo = mViewEntity.Model.UiInfo;

            float curArmor = uiInfo.ArmorVal;
            if (curArmor > 0)
            {
                mAddtionalHp.gameObject.SetActive2(true);
                // The shield starts where the HP fill ends: a slider value of 0.6 puts it at 60%
                // of LIFEBAR_MAX_LENGTH, and it is moved only when that offset changes.
                float x = GameConfig.LIFEBAR_MAX_LENGTH * mBarSlider.value;
                if (x != mOldOffsetX)
                {
                    mOldOffsetX = x;
                    mAddtionalHp.transform.SetAnchoridPositionX(x);
                }

                // Armor is measured against max HP, not current HP: 250 armor with 1000 max HP
                // fills a quarter of the image.
                float armor = curArmor / uiInfo.MaxHp;
                if (mAddtionalHp.fillAmount != armor)
                {
                    mAddtionalHp.fillAmount = armor;
                    mAddtionalHp.fillAmount = armor;
                }
            }
            else
            {
                if (mAddtionalHp.gameObject != null)
                {
                    mAddtionalHp.gameObject.SetActive2(false);
                }
            }
        }

        /// 血条组件销毁
        public void OnDestory()
        {
            OnHide();
        }

        // 血条组件隐藏
        public void OnHide()
        {
            mAddtionalHp = null;
            mViewEntity = mViewEntity.TryDispose();
            mBarSlider = null;
        }

        #region IDisposable Support

        public virtual void Dispose()
        {
            if (mDispose)
                return;
            mDispose = true;
            mAddtionalHp = null;
            mBarSlider = null;
        }

        #endregion
    }
}
