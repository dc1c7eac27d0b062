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
		/// Adds copies of the template (the first item, else the content's child named Item, else its first child) until
		/// there are mCount items; a list's other children (a no-data note) are no template.
		/// </summary>
		protected void AddItems(Transform content)
		{
			Transform template = mItems.Count > 0 ? mItems[0].transform : content.Find(TEMPLATE_NAME);
			if (template == null && content.childCount > 0)
			{
				template = content.GetChild(0);
			}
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
