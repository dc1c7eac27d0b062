using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace DRALEBEX
{
	/// <summary>
	/// Repeats the container's first child (its template) as many times as asked and hands each
	/// copy with its index to a callback; copies beyond the count are hidden, not destroyed.
	/// </summary>
	public class MultplyItem : MonoBehaviour, System.IDisposable
	{
		private const string TEMPLATE_NAME = "Item";

		protected List<Transform> mItems = new List<Transform>();
		protected UnityAction<Transform, int> mOnInit;
		protected int mCount;

		public int Count
		{
			get { return mCount; }
		}

		/// <summary>
		/// Sets the count and the callback, then runs the callback on every shown copy.
		/// </summary>
		public void SetAndExeOnInit(int count, UnityAction<Transform, int> onInit = null)
		{
			mOnInit = onInit;
			SetAndExe(count);
		}

		/// <summary>
		/// Sets the count and runs the callback given last.
		/// </summary>
		public void SetAndExe(int count)
		{
			mCount = count < 0 ? 0 : count;
			Transform template = GetTemplate();
			if (mItems.Count == 0 && template != null)
			{
				mItems.Add(template);
			}
			while (mItems.Count < mCount && template != null)
			{
				mItems.Add(CreateCopy(template));
			}
			for (int i = 0; i < mItems.Count; i++)
			{
				bool show = i < mCount;
				mItems[i].gameObject.SetActive2(show);
				if (show && mOnInit != null)
				{
					mOnInit(mItems[i], i);
				}
			}
			OnItemsChanged();
		}

		protected virtual void OnItemsChanged()
		{
		}

		/// <summary>
		/// Drops the callback and forgets the copies.
		/// </summary>
		public void Dispose()
		{
			mOnInit = null;
			mItems.Clear();
			mCount = 0;
		}

		protected Transform GetTemplate()
		{
			if (mItems.Count > 0)
			{
				return mItems[0];
			}
			if (transform.childCount > 0)
			{
				return transform.GetChild(0);
			}
			return transform.Find(TEMPLATE_NAME);
		}

		private Transform CreateCopy(Transform template)
		{
			GameObject go = Instantiate(template.gameObject, transform, false) as GameObject;
			go.name = template.name + mItems.Count;
			return go.transform;
		}
	}
}
