/*
 * Swaps a button's look among three states set in the inspector: the main sprite, its color and
 * scale, the label's color and text, the sub-image sprites and the sub-label colors. Awake picks
 * which Image receives the main sprite, so SetState needs Awake to have run. Dispose releases the
 * references once and also runs from OnDestroy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
	public class BtnStateController : MonoBehaviour, IDisposable
	{
		public enum E_BtnState
		{
			NORMAL,
			PRESSED,
			THIRD_STATE
		}
		[Serializable]
		public struct Objs
		{
			public Image image;
			public Sprite normal;
			public Sprite pressed;
			public Sprite thirdState;

		}

		[Serializable]
		public struct SubTexts
		{
			public Text text;
			public Color subLabelNormalColor;
			public Color subLabelPressedColor;
			public Color subLabelThirdColor;
		}

		public Sprite mNormalImg;
		public Sprite pressedImg;
		public Sprite ThirdStateImg;

		public Color NormalColor = Color.white;
		public Color PressedColor = Color.white;
		public Color ThirdStateColor = Color.white;

		public Objs[] subImages;

		public Text btnLabel;
		public Color btnLabelNormalColor;
		public Color btnLabelPressedColor;
		public Color btnlabelThirdColor;

		[Header("不同状态时对应X_Text表的ID")]
		public int BtnLabelTextIdNormal;
		public int BtnLabelTextIdPressed;
		public int BtnLabelTextIdThird;
		public SubTexts[] SubLabels;

		Image mBtnImage;
		public bool UseSubImage;
		public Image SubImage;

        /// <summary>
        /// A zero vector means that state leaves localScale alone; NORMAL and THIRD_STATE both use
        /// the normal scale.
        /// </summary>
        public Vector3 mButtonPressedScale;
        public Vector3 mButtonNormalScale;

		bool mIsDisposed = false;
		/// <summary>
		/// With UseSubImage set, sprite swaps go to SubImage instead of this object's Image; if
		/// neither exists, mBtnImage stays null and SetState skips the main image step.
		/// </summary>
		void Awake()
        {
			if (UseSubImage)
			{
				mBtnImage = SubImage;
			}
			else
			{
				mBtnImage = this.GetComponent<Image>();
			}
		}
		/// <summary>
		/// Any value other than NORMAL and THIRD_STATE takes the pressed branch. The main sprite,
		/// color and scale change only when both mBtnImage and that state's sprite are set, so a
		/// missing sprite also leaves the previous color.
		/// </summary>
		public void SetState(E_BtnState state)
		{
			if (E_BtnState.NORMAL == state)
			{
				if (null != mBtnImage && null != mNormalImg)
				{
					mBtnImage.sprite = mNormalImg;
                    mBtnImage.color = NormalColor;
                    if(mButtonNormalScale != Vector3.zero){
                        this.gameObject.transform.localScale = mButtonNormalScale;
                    }    
				}
				if (null != btnLabel)
				{
					btnLabel.color = btnLabelNormalColor;
                    if (BtnLabelTextIdNormal > 0)
                    {
                        btnLabel.SetTextById(BtnLabelTextIdNormal);
                    }
				}

				// A sub-image with no sprite for this state keeps its current one; subImages and
				// SubLabels must be non-null arrays with their image and text set, or these loops
				// throw.
				for (int i = 0; i < subImages.Length; i++)
				{
					if (null != subImages[i].normal)
					{
						subImages[i].image.sprite = subImages[i].normal;
					}
				}
                for (int i = 0; i < SubLabels.Length; i++)
                {
                    SubLabels[i].text.color = SubLabels[i].subLabelNormalColor;
                }
			}
			else if (E_BtnState.THIRD_STATE == state)
			{
				if (null != mBtnImage && null != ThirdStateImg)
				{
					mBtnImage.sprite = ThirdStateImg;
					mBtnImage.color = ThirdStateColor;
					if (mButtonNormalScale != Vector3.zero)
					{
						this.gameObject.transform.localScale = mButtonNormalScale;
					}
				}
				if (null != btnLabel)
				{
					btnLabel.color = btnlabelThirdColor;
					if (BtnLabelTextIdThird > 0)
					{
						btnLabel.SetTextById(BtnLabelTextIdThird);
					}
				}

				for (int i = 0; i < subImages.Length; i++)
				{
					if (null != subImages[i].thirdState)
					{
						subImages[i].image.sprite = subImages[i].thirdState;
					}
				}
				for (int i = 0; i < SubLabels.Length; i++)
				{
					SubLabels[i].text.color = SubLabels[i].subLabelThirdColor;
				}
			}
			else
			{
				if (null != mBtnImage && null != pressedImg)
				{
					mBtnImage.sprite = pressedImg;
					mBtnImage.color = PressedColor;
                    if (mButtonPressedScale != Vector3.zero)
                    {
                        this.gameObject.transform.localScale = mButtonPressedScale;
                    }
				}
				if (null != btnLabel)
				{
					btnLabel.color = btnLabelPressedColor;
                    if (BtnLabelTextIdPressed > 0)
                    {
                        btnLabel.SetTextById(BtnLabelTextIdPressed);
                    }
				}

				foreach (Objs objs in subImages)
				{
					if (null != objs.pressed)
					{
						objs.image.sprite = objs.pressed;
					}
				}
				for (int i = 0; i < SubLabels.Length; i++)
				{
					SubLabels[i].text.color = SubLabels[i].subLabelPressedColor;
				}
			}
		}

		/// <summary>
		/// The flag makes a second call, including the one from OnDestroy, return at once; each
		/// field takes back the result of its TryDispose call.
		/// </summary>
		public virtual void Dispose()
        {
			if (mIsDisposed)
			{
				return;
			}
			
			mIsDisposed = true;

			mNormalImg = mNormalImg.TryDispose();
			pressedImg = pressedImg.TryDispose();
			btnLabel = btnLabel.TryDispose();
			mBtnImage = mBtnImage.TryDispose();
			SubImage = SubImage.TryDispose();

			if(subImages!=null)
			{
				subImages = null;
			}
			if(SubLabels!=null)
			{
				SubLabels = null;
			}
		}

		/// <summary>
		/// Unity calls this when the component is destroyed, so disposal runs even without an
		/// explicit Dispose call.
		/// </summary>
		void OnDestroy()
        {
			Dispose();
        }
	}
}
