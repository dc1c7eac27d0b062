using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
	/// <summary>
	/// A vertical list of data rows: Append makes a row from the item type given to
	/// InitItemType, fills it with the data and stacks it under the rows before it. Past
	/// MaxCount the oldest row goes.
	/// </summary>
	public class UGUIScrollPanelV : MonoBehaviour, IDisposable
	{
		public int MaxCount = 0;
		public float ItemMaxWidth = 0f;
		/// <summary>
		/// When true, each append scrolls to the bottom. When false, appends count toward
		/// UnShowCount.
		/// </summary>
		public bool IsAutoUp = false;
		public bool IsFillBottomFirst = false;
		public float SpacingY = 0f;

		public Action<BaseScrollItem> ActOnItemAppend;
		public Action<BaseScrollItem> ActOnItemShow;

		private ScrollRect mScrollRect;
		private RectTransform mContent;
		private BaseScrollItem mItemType;
		private int mItemKind;
		private List<BaseScrollItem> mItems = new List<BaseScrollItem>();
		private int mUnShowCount;
		private bool mDisposed;

		public ScrollRect ScrollRect
		{
			get { return mScrollRect; }
		}

		public int ItemCount
		{
			get { return mItems.Count; }
		}

		/// <summary>
		/// Rows appended since the list was last at its bottom.
		/// </summary>
		public int UnShowCount
		{
			get { return mUnShowCount; }
		}

		public void Init()
		{
			mScrollRect = GetComponent<ScrollRect>();
			if (mScrollRect == null)
			{
				mScrollRect = gameObject.AddComponent<ScrollRect>();
			}
			if (mScrollRect.content == null)
			{
				// The standard Viewport/Content layout is tried first, then a direct Content
				// child.
				Transform content = transform.Find("Viewport/Content");
				if (content == null)
				{
					content = transform.Find("Content");
				}
				mScrollRect.content = content as RectTransform;
			}
			// Falls back to this object's own transform when no content is found.
			mContent = mScrollRect.content != null ? mScrollRect.content : transform as RectTransform;
		}

		public void InitItemType<T>(int kind = 0) where T : BaseScrollItem, new()
		{
			mItemType = new T();
			mItemKind = kind;
		}

		public void Append(object data)
		{
			if (mItemType == null)
			{
				return;
			}
			BaseScrollItem item = mItemType.Creat();
			// DataIndex is the row's position in mItems and is renumbered after every removal.
			item.DataIndex = mItems.Count;
			if (item.View != null)
			{
				item.View.transform.SetParent(mContent, false);
			}
			item.SetData(data);
			mItems.Add(item);
			// The oldest row is dropped after adding, so at most MaxCount rows remain; zero or
			// less means no limit.
			if (MaxCount > 0 && mItems.Count > MaxCount)
			{
				RemoveItemByIndex(0);
			}
			// Layout runs before scrolling so the content height already includes the new row.
			Layout();

			if (IsAutoUp)
			{
				GoToBottom();
			}
			else
			{
				mUnShowCount++;
			}
			if (ActOnItemAppend != null)
			{
				ActOnItemAppend(item);
			}
			// ActOnItemShow fires only when the new row is scrolled into view at once.
			if (IsAutoUp && ActOnItemShow != null)
			{
				ActOnItemShow(item);
			}
		}

		public void RemoveItemByIndex(int index)
		{
			if (index < 0 || index >= mItems.Count)
			{
				return;
			}
			BaseScrollItem item = mItems[index];
			mItems.RemoveAt(index);
			item.Release();
			for (int i = 0; i < mItems.Count; i++)
			{
				mItems[i].DataIndex = i;
			}
			Layout();
		}

		public void RemoveAllItems()
		{
			for (int i = 0; i < mItems.Count; i++)
			{
				mItems[i].Release();
			}
			mItems.Clear();
			mUnShowCount = 0;
			Layout();
		}

		public void GoToBottom()
		{
			if (mScrollRect != null)
			{
				mScrollRect.verticalNormalizedPosition = 0f;
			}
			mUnShowCount = 0;
		}

		public void Reset()
		{
			RemoveAllItems();
			GoToBottom();
		}

		public Vector2 GetContentSize()
		{
			return mContent == null ? Vector2.zero : mContent.sizeDelta;
		}

		public void SetScrollBarState(bool show)
		{
			if (mScrollRect != null && mScrollRect.verticalScrollbar != null)
			{
				mScrollRect.verticalScrollbar.gameObject.SetActive2(show);
			}
		}

		/// <summary>
		/// Stacks the rows top down; with IsFillBottomFirst a short list sits at the bottom.
		/// </summary>
		private void Layout()
		{
			if (mContent == null)
			{
				return;
			}
			float y = 0f;
			for (int i = 0; i < mItems.Count; i++)
			{
				if (mItems[i].View == null)
				{
					continue;
				}
				RectTransform rt = mItems[i].View.GetRectTransform();
				float h = rt != null ? rt.rect.height : 0f;
				// Width is capped only when it is too wide; the height used for stacking was read
				// before the cap.
				if (rt != null && ItemMaxWidth > 0 && rt.sizeDelta.x > ItemMaxWidth)
				{
					rt.sizeDelta = new Vector2(ItemMaxWidth, rt.sizeDelta.y);
				}
				mItems[i].View.transform.localPosition = new Vector3(0f, -y, 0f);
				y += h + SpacingY;
			}
			float viewHeight = mScrollRect != null ? (mScrollRect.transform as RectTransform).rect.height : 0f;
			// For example, with a view 400 tall and rows totalling 300, every row moves down 100
			// while the content height stays 300.
			if (IsFillBottomFirst && y < viewHeight)
			{
				float offset = viewHeight - y;
				for (int i = 0; i < mItems.Count; i++)
				{
					if (mItems[i].View != null)
					{
						mItems[i].View.transform.localPosition += new Vector3(0f, -offset, 0f);
					}
				}
			}
			// The height includes the SpacingY added after the last row.
			mContent.sizeDelta = new Vector2(mContent.sizeDelta.x, y);
		}

		public void Dispose()
		{
			if (mDisposed)
			{
				return;
			}
			mDisposed = true;
			RemoveAllItems();
			ActOnItemAppend = null;
			ActOnItemShow = null;
			mItemType = null;
		}
	}
}
