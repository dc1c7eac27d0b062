using System;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
	/// <summary>
	/// A scrolling list: one copy of the content's first child (the template) a data item, each
	/// with a UIScrollIndex, filled by a callback with the item's index.
	/// </summary>
	public class UIScroller : UIScrollerBase<UIScrollIndex>
	{
		public int CurSelectedIndex = -1;

		private Action mOnEnd;
		private int mShowCount;

		private Transform Content
		{
			get
			{
				ScrollRect rect = GetComponent<ScrollRect>();
				return rect != null && rect.content != null ? rect.content : transform;
			}
		}

		/// <summary>
		/// Builds count items; showCount is how many fit in view. With resetPos the list goes
		/// back to its start; onEnd runs once the items are filled.
		/// </summary>
		public void CreateScroll(int count, int showCount, Action<UIScrollIndex, int> onInit, bool resetPos = true, Action onEnd = null, Action onTop = null)
		{
			mCount = count < 0 ? 0 : count;
			mShowCount = showCount;
			mOnInit = onInit;
			mOnEnd = onEnd;
			AddItems(Content);
			if (resetPos)
			{
				ScrollRect rect = GetComponent<ScrollRect>();
				if (rect != null)
				{
					rect.normalizedPosition = new Vector2(0f, 1f);
				}
				if (onTop != null)
				{
					onTop();
				}
			}
			UpdateData();
		}

		/// <summary>
		/// Runs the callback again on every shown item.
		/// </summary>
		public void UpdateData()
		{
			for (int i = 0; i < mItems.Count; i++)
			{
				bool show = i < mCount;
				mItems[i].gameObject.SetActive2(show);
				if (show)
				{
					mItems[i].Index = i;
					if (mOnInit != null)
					{
						mOnInit(mItems[i], i);
					}
				}
			}
			if (mOnEnd != null)
			{
				mOnEnd();
			}
		}
	}
}
