using System;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
	/// <summary>
	/// A scrolling grid: one copy of the content's first child a data item, each with a
	/// UIMultiScrollIndex, laid out perLine to a row and filled by a callback with its index.
	/// </summary>
	public class UIMultiScroller : UIScrollerBase<UIMultiScrollIndex>
	{
		public float cellWidth = 100f;
		public float cellHeight = 100f;

		private int mPerLine = 1;

		private Transform Content
		{
			get
			{
				ScrollRect rect = GetComponent<ScrollRect>();
				if (rect == null)
				{
					rect = GetComponentInChildren<ScrollRect>();
				}
				return rect != null && rect.content != null ? rect.content : transform;
			}
		}

		public void CreateScroll(int count, int perLine, Action<UIMultiScrollIndex, int> onInit)
		{
			mCount = count < 0 ? 0 : count;
			mPerLine = perLine > 0 ? perLine : 1;
			mOnInit = onInit;
			AddItems(Content);
			UpdateData();
		}

		/// <summary>
		/// Lays the shown items out again and runs the callback on each.
		/// </summary>
		public void UpdateData()
		{
			for (int i = 0; i < mItems.Count; i++)
			{
				bool show = i < mCount;
				mItems[i].gameObject.SetActive2(show);
				if (!show)
				{
					continue;
				}
				mItems[i].Index = i;
				mItems[i].transform.localPosition = new Vector3((i % mPerLine) * cellWidth, -(i / mPerLine) * cellHeight, 0f);
				if (mOnInit != null)
				{
					mOnInit(mItems[i], i);
				}
			}
		}
	}
}
