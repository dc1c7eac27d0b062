/*
 * A MonoBehaviour that shows one of four inspector-assigned sprites on SubImage, picked by a
 * buff-type enum passed to SetType. Awake caches the Image on the same object. Teardown goes
 * through Dispose, which OnDestroy also calls, and it releases the four sprites and both images
 * once.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DRALEBEX
{
	
	// NEW BUFF
    public class BufferController : MonoBehaviour, IDisposable
	{
		//图片
		//透明背景,用于点击展开隐藏的子控件
		public Image SubImage;

	    public bool UseSubImage;

		// 主按钮的Image
		private Image mBtnImage;

		// 通用图片
		[Header("不同的buff图片")]
        public Sprite spGold;
        public Sprite spExp;
        public Sprite spSilver;
        public Sprite spGameOn;

	    private bool mIsDisposed=false;

		void Awake()
		{
		    mBtnImage = GetComponent<Image>();
		}

        /// <summary>
        /// 设置类型，由于刷新图片
        /// </summary>
        public void SetType(E_BuffImageType type)
        {
            // Enum values without a case fall through with no match, so SubImage keeps whatever
            // sprite it showed before.
            switch (type)
            {
                case E_BuffImageType.DOUBLE_GOLD:
                    SubImage.sprite = spGold;
                    break;
                case E_BuffImageType.DOUBLE_EXP:
                    SubImage.sprite = spExp;
                    break;
                case E_BuffImageType.DOUBLE_SILVER_KET:
                    SubImage.sprite = spSilver;
                    break;
                case E_BuffImageType.GAMEON:
                    SubImage.sprite = spGameOn;
                    break;
            }
        }
        public virtual void Dispose()
        {
            // The flag makes repeat calls do nothing, so an explicit Dispose followed by OnDestroy
            // releases the fields only once.
            if (mIsDisposed)
                return;
            mIsDisposed = true;

            spGold = spGold.TryDispose();
            spExp = spExp.TryDispose();
            spSilver = spSilver.TryDispose();
            spGameOn = spGameOn.TryDispose();
            mBtnImage = mBtnImage.TryDispose();
            SubImage = SubImage.TryDispose();
        }
        void OnDestroy()
        {
            Dispose();
        }
	}
}
