using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
	/// <summary>
	/// A vertical scroll view of item views, in one column or, with E_GRID, in rows of the
	/// count given to Align.
	/// </summary>
	public class UGUIScrollControlV : MonoBehaviour, IScroll, IDisposable
	{
		public enum EItemPosition
		{
			E_LEFT,
			E_RIGHT,
			E_GRID,
		}

		public EItemPosition AlignType = EItemPosition.E_LEFT;
		public float spacingX = 0f;
		public float spacingY = 0f;

		private List<IItemView> mItems = new List<IItemView>();
		private int mPerRow = 1;
		/// <summary>
		/// Zero or less keeps every item.
		/// </summary>
		private int mMaxCount = 0;
		private bool mDisposed;

		private RectTransform Content
		{
			get
			{
				ScrollRect rect = GetComponent<ScrollRect>();
				if (rect != null && rect.content != null)
				{
					return rect.content;
				}
				return transform as RectTransform;
			}
		}

		public void Append(IItemView item)
		{
			if (item == null)
			{
				return;
			}
			if (item.Container != null)
			{
				item.Container.SetParent(Content, false);
			}
			mItems.Add(item);
			// Only the oldest item is released, one per append. A lower mMaxCount set later does
			// not trim the list at once.
			if (mMaxCount > 0 && mItems.Count > mMaxCount)
			{
				mItems[0].Release();
				mItems.RemoveAt(0);
			}
			Layout();
		}

		/// <summary>
		/// Sets how many items a row holds and lays the items out again.
		/// </summary>
		public void Align(int x)
		{
			// Zero or a negative count becomes 1. The count only matters when AlignType is E_GRID.
			mPerRow = x > 0 ? x : 1;
			Layout();
		}

		public void SetMaxCount(int maxItemsInView)
		{
			mMaxCount = maxItemsInView;
		}

		private void Layout()
		{
			int perRow = AlignType == EItemPosition.E_GRID ? mPerRow : 1;
			float rowHeight = 0f;
			float y = 0f;
			float x = 0f;
			for (int i = 0; i < mItems.Count; i++)
			{
				Transform t = mItems[i].Container;
				if (t == null)
				{
					continue;
				}
				RectTransform rt = t as RectTransform;
				float w = rt != null ? rt.rect.width : 0f;
				float h = rt != null ? rt.rect.height : 0f;
				// A new row starts every perRow items. For example, with perRow 3, items 3 to 5
				// sit below the tallest of items 0 to 2 plus spacingY.
				if (i % perRow == 0 && i > 0)
				{
					y += rowHeight + spacingY;
					x = 0f;
					rowHeight = 0f;
				}
				// y grows downward from the content's top, so it is negated.
				t.localPosition = new Vector3(x, -y, 0f);
				x += w + spacingX;
				rowHeight = Mathf.Max(rowHeight, h);
			}
			RectTransform content = Content;
			content.sizeDelta = new Vector2(content.sizeDelta.x, y + rowHeight);
		}

		/// <summary>
		/// Items are released without a new layout, so the content keeps its old height.
		/// </summary>
		public void Reset()
		{
			for (int i = 0; i < mItems.Count; i++)
			{
				mItems[i].Release();
			}
			mItems.Clear();
		}

		public void Dispose()
		{
			if (mDisposed)
			{
				return;
			}
			mDisposed = true;
			Reset();
		}
	}
}
