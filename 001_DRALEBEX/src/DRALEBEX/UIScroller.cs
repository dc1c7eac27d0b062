using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
	/// <summary>
	/// A scrolling list: one copy of the content's first child (the template) a data item, each
	/// with a UIScrollIndex, filled by a callback with the item's index.
	/// </summary>
	public class UIScroller : MonoBehaviour
	{
		private const string TEMPLATE_NAME = "Item";

		public int CurSelectedIndex = -1;

		private List<UIScrollIndex> mItems = new List<UIScrollIndex>();
		private Action<UIScrollIndex, int> mOnInit;
		private Action mOnEnd;
		private int mCount;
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
			Transform content = Content;
			Transform template = mItems.Count > 0 ? mItems[0].transform
				: content.childCount > 0 ? content.GetChild(0) : content.Find(TEMPLATE_NAME);
			if (mItems.Count == 0 && template != null)
			{
				mItems.Add(AddIndex(template.gameObject));
			}
			while (mItems.Count < mCount && template != null)
			{
				mItems.Add(AddIndex(Instantiate(template.gameObject, content, false) as GameObject));
			}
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

		private static UIScrollIndex AddIndex(GameObject go)
		{
			UIScrollIndex index = go.GetComponent<UIScrollIndex>();
			if (index == null)
			{
				index = go.AddComponent<UIScrollIndex>();
			}
			return index;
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
