using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
	/// <summary>
	/// A scrolling grid: one copy of the content's first child a data item, each with a
	/// UIMultiScrollIndex, laid out perLine to a row and filled by a callback with its index.
	/// </summary>
	public class UIMultiScroller : MonoBehaviour
	{
		private const string TEMPLATE_NAME = "Item";

		public float cellWidth = 100f;
		public float cellHeight = 100f;

		private List<UIMultiScrollIndex> mItems = new List<UIMultiScrollIndex>();
		private Action<UIMultiScrollIndex, int> mOnInit;
		private int mCount;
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
			UpdateData();
		}

		private static UIMultiScrollIndex AddIndex(GameObject go)
		{
			UIMultiScrollIndex index = go.GetComponent<UIMultiScrollIndex>();
			if (index == null)
			{
				index = go.AddComponent<UIMultiScrollIndex>();
			}
			return index;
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
