using UnityEngine;
using UnityEngine.Events;

namespace DRALEBEX
{
	/// <summary>
	/// A row of pages one deltaWidth apart that shows one page at a time; the page moves on by
	/// itself every three seconds (OnThreeSeconds) or to the page asked for (OnClick).
	/// </summary>
	public class MultplyItem3D : MultplyItem
	{
		public float deltaWidth = 0f;
		public System.Action<int> MoveCallBack;

		private int mCurIndex;
		private float mLastMoveTime;

		public int CurIndex
		{
			get { return mCurIndex; }
		}

		public void CreatItems(int count, UnityAction<Transform, int> onInit)
		{
			SetAndExeOnInit(count, onInit);
			ResetPosition(0f);
		}

		protected override void OnItemsChanged()
		{
			for (int i = 0; i < mItems.Count; i++)
			{
				mItems[i].localPosition = new Vector3(i * deltaWidth, 0f, 0f);
			}
		}

		/// <summary>
		/// Puts the row back so the first page shows, offset by x.
		/// </summary>
		public void ResetPosition(float x)
		{
			mCurIndex = 0;
			mLastMoveTime = Time.realtimeSinceStartup;
			transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
		}

		public void OnClick(int index)
		{
			MoveTo(index);
		}

		/// <summary>
		/// Moves on one page when three seconds have passed since the last move.
		/// </summary>
		public void OnThreeSeconds()
		{
			if (mCount > 1 && Time.realtimeSinceStartup - mLastMoveTime >= 3f)
			{
				MoveTo((mCurIndex + 1) % mCount);
			}
		}

		private void MoveTo(int index)
		{
			if (mCount == 0)
			{
				return;
			}
			mCurIndex = Mathf.Clamp(index, 0, mCount - 1);
			mLastMoveTime = Time.realtimeSinceStartup;
			transform.localPosition = new Vector3(-mCurIndex * deltaWidth, transform.localPosition.y, transform.localPosition.z);
			if (MoveCallBack != null)
			{
				MoveCallBack(mCurIndex);
			}
		}

		public void OnDestory()
		{
			MoveCallBack = null;
			mOnInit = null;
		}
	}
}
