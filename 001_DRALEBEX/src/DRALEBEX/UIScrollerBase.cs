using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
	/// <summary>
	/// What UIScroller and UIMultiScroller share: their items (one copy of the content's first
	/// child a data item, each with a TIndex), the callback that fills them and their count.
	/// </summary>
	public abstract class UIScrollerBase<TIndex> : MonoBehaviour where TIndex : UIScrollIndexBase
	{
		private const string TEMPLATE_NAME = "Item";

		protected List<TIndex> mItems = new List<TIndex>();
		protected Action<TIndex, int> mOnInit;
		protected int mCount;

		/// <summary>
		/// Adds copies of the template (the first item, else the content's first child) until there are mCount items.
		/// </summary>
		protected void AddItems(Transform content)
		{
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
		}

		private static TIndex AddIndex(GameObject go)
		{
			TIndex index = go.GetComponent<TIndex>();
			if (index == null)
			{
				index = go.AddComponent<TIndex>();
			}
			return index;
		}
	}
}
