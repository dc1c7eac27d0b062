using UnityEngine;

namespace DRALEBEX
{
	/// <summary>
	/// Keeps the renderers of its object (an effect inside a UI panel) at mSortingOrder, so they
	/// draw above or below the panel's canvas as set.
	/// </summary>
	public class SortingOrderChange : MonoBehaviour
	{
		public int mSortingOrder = 0;
		private int mApplied = int.MinValue;

		void Start()
		{
			Apply();
		}

		void LateUpdate()
		{
			if (mApplied != mSortingOrder)
			{
				Apply();
			}
		}

		private void Apply()
		{
			mApplied = mSortingOrder;
			Renderer[] renderers = GetComponents<Renderer>();
			for (int i = 0; i < renderers.Length; i++)
			{
				renderers[i].sortingOrder = mSortingOrder;
			}
		}
	}
}
