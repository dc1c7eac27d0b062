/*
 * Keeps a vertical list of items under a scroll view's content, or under this object's own
 * RectTransform when there is no ScrollRect content. Items and their horizontal alignments sit in
 * two parallel lists. Every add or clear runs Layout again, which stacks the items downward from
 * the top and sets the content height. maxChild caps the count by destroying the earliest item.
 * Dispose clears only once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
	/// <summary>
	/// A scroll view of ready-made objects: addItem puts one under the content after the ones
	/// before it, on the left, the right or the middle; past maxChild the oldest is dropped.
	/// </summary>
	public class UGUIScrollRectControl : MonoBehaviour, IDisposable
	{
		public enum EItemPosition
		{
			E_LEFT,
			E_RIGHT,
			E_CENTER,
		}

		public float spacingX = 0f;
		public float spacingY = 0f;
		public int maxChild = 0;
		public bool isAutoUp = false;

		protected List<GameObject> mItems = new List<GameObject>();
		/// <summary>
		/// Kept index-aligned with mItems: every add and removal changes both, because Layout reads
		/// mPositions[i] for mItems[i].
		/// </summary>
		protected List<EItemPosition> mPositions = new List<EItemPosition>();
		private bool mDisposed;

		public int numChild
		{
			get { return mItems.Count; }
		}

		protected RectTransform Content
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

		public void addItem(GameObject item, EItemPosition pos = EItemPosition.E_LEFT)
		{
			if (item == null)
			{
				return;
			}
			item.transform.SetParent(Content, false);
			item.SetActive2(true);
			mItems.Add(item);
			mPositions.Add(pos);
			// A maxChild of 0 or less means no cap. With maxChild 3, a fourth add destroys
			// mItems[0], and the rest shift down one index.
			if (maxChild > 0 && mItems.Count > maxChild)
			{
				UnityEngine.Object.Destroy(mItems[0]);
				mItems.RemoveAt(0);
				mPositions.RemoveAt(0);
			}
			Layout();
			if (isAutoUp)
			{
				ScrollRect rect = GetComponent<ScrollRect>();
				if (rect != null)
				{
					// 0 is the bottom of a vertical ScrollRect, so the newest item comes into
					// view.
					rect.verticalNormalizedPosition = 0f;
				}
			}
		}

		public void removeAllItem()
		{
			for (int i = 0; i < mItems.Count; i++)
			{
				if (mItems[i] != null)
				{
					UnityEngine.Object.Destroy(mItems[i]);
				}
			}
			mItems.Clear();
			mPositions.Clear();
			Layout();
		}

		/// <summary>
		/// Places the items one under the other and sizes the content to them.
		/// </summary>
		protected virtual void Layout()
		{
			RectTransform content = Content;
			float width = content.rect.width;
			float y = 0f;
			for (int i = 0; i < mItems.Count; i++)
			{
				RectTransform rt = mItems[i].GetRectTransform();
				float w = rt != null ? rt.rect.width : 0f;
				float h = rt != null ? rt.rect.height : 0f;
				// Example: with content width 400, item width 100 and spacingX 10, right gives
				// 290, center gives 150 and left gives 10.
				float x = mPositions[i] == EItemPosition.E_RIGHT ? width - w - spacingX
					: mPositions[i] == EItemPosition.E_CENTER ? (width - w) / 2f : spacingX;
				mItems[i].transform.localPosition = new Vector3(x, -y, 0f);
				// localPosition uses -y, so items go downward. The final y, which includes a
				// trailing spacingY, becomes the content height.
				y += h + spacingY;
			}
			content.sizeDelta = new Vector2(content.sizeDelta.x, y);
		}

		public void Dispose()
		{
			if (mDisposed)
			{
				return;
			}
			mDisposed = true;
			removeAllItem();
		}
	}
}
