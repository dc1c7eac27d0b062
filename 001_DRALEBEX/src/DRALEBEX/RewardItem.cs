/*
 * Wraps one reward-icon prefab instance. The constructor loads it, binds its image and count text,
 * and fills them unless id is -1, in which case the view stays empty.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
	public class RewardItem:IDisposable
	{
		private GameObject mItemView = null; 
		private Image mImgReward = null;
		private Text mTextCount= null;
		private int id = 0;
		private bool mIsDisposed = false;
		public RewardItem (int id = -1, int count = 0)
		{
			mItemView = SimpleSingleton<LoadPrefab>.Instance.loadPrefabByPath("UI/Common/Prefab/ImgRewardItem");
			Init ();
			if(mItemView != null && id != -1)
			{
				SetData(id , count);
			}
		}

		public GameObject view
		{
			get{
				return mItemView;
			}
		}

		public virtual void Dispose()
		{
			if (mIsDisposed)
				return;
			mIsDisposed = true;
			
			mItemView = mItemView.TryDispose ();
			mImgReward = mImgReward.TryDispose ();
			mTextCount = mTextCount.TryDispose ();
		}

		private void Init()
		{
			mImgReward = ExtensionMethods.FindChildObj (mItemView , "ImgReward").GetComponent<Image>();
			mTextCount = ExtensionMethods.FindChildObj (mItemView , "Text").GetComponent<Text>();
		}

		private void SetData(int id , int count)
		{
			// A zero count leaves the label blank; otherwise a count of 5 reads "x5".
			if(count == 0)
			{
				mTextCount.text = string.Empty;
			}else
			{
				mTextCount.text = "x" + count;
			}
			mImgReward.sprite = UIGlobalFunction.Instance.GetIconByItemId(id);
		}

	}
}
