using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
	/// <summary>
	/// The data index of one item of a scroller (UIScroller, UIMultiScroller), and the objects
	/// (a selection mark) that go with the item.
	/// </summary>
	public abstract class UIScrollIndexBase : MonoBehaviour
	{
		public int Index;
		private List<GameObject> mChildObjs = new List<GameObject>();

		public void AddChildObj(GameObject obj)
		{
			if (obj == null)
			{
				return;
			}
			obj.transform.SetParent(transform, false);
			obj.SetActive2(true);
			if (!mChildObjs.Contains(obj))
			{
				mChildObjs.Add(obj);
			}
		}

		public void RemoveChildObj(GameObject obj)
		{
			if (obj != null && mChildObjs.Remove(obj))
			{
				obj.SetActive2(false);
			}
		}
	}
}
