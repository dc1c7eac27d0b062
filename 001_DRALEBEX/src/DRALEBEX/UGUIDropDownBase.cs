using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DRALEBEX
{
	/// <summary>
	/// A drop-down list: a click on it opens ChoicesZone (one copy of its first child an option)
	/// with DropPanl behind it to catch clicks outside; a click on an option selects it, shows its
	/// text on Label and runs SelectItemCallBack with its index. TOption is the option type, GetText its text.
	/// </summary>
	public abstract class UGUIDropDownBase<TOption> : MonoBehaviour, IDisposable
	{
		public GameObject DropPanl;
		public GameObject ChoicesZone;
		public Text Label;
		public Action<int> SelectItemCallBack;

		/// <summary>
		/// The index of the option marked as recommended, -1 for none.
		/// </summary>
		public int mRecommendnum = -1;

		protected List<TOption> mOptions = new List<TOption>();
		private List<GameObject> mItems = new List<GameObject>();
		private int mValue = -1;

		public int Value
		{
			get { return mValue; }
			set
			{
				mValue = value;
				if (Label != null)
				{
					Label.SetText(value >= 0 && value < mOptions.Count ? GetText(mOptions[value]) : string.Empty);
				}
			}
		}

		protected abstract string GetText(TOption option);

		public void ClearOptions()
		{
			mOptions.Clear();
		}

		public void AddOptions(List<TOption> options)
		{
			mOptions.AddRange(options);
		}

		/// <summary>
		/// Builds the option list from the options added.
		/// </summary>
		public void Create()
		{
			if (ChoicesZone == null)
			{
				ChoicesZone = gameObject.FindChildObj("ChoicesZone");
			}
			if (DropPanl == null)
			{
				DropPanl = gameObject.FindChildObj("DropPanl");
			}
			if (Label == null)
			{
				Label = gameObject.GetChildUIScript<Text>("Label");
			}
			UGUIClickHandler.Get(gameObject).onPointerClick = OnClickSelf;

			Transform zone = ChoicesZone.transform;
			Transform template = mItems.Count > 0 ? mItems[0].transform : zone.childCount > 0 ? zone.GetChild(0) : zone.Find("Item");
			if (mItems.Count == 0 && template != null)
			{
				mItems.Add(template.gameObject);
			}
			while (mItems.Count < mOptions.Count && template != null)
			{
				mItems.Add(Instantiate(template.gameObject, zone, false) as GameObject);
			}
			for (int i = 0; i < mItems.Count; i++)
			{
				bool show = i < mOptions.Count;
				mItems[i].SetActive2(show);
				if (!show)
				{
					continue;
				}
				Text text = mItems[i].GetComponentInChildren<Text>();
				if (text != null)
				{
					text.SetText(GetText(mOptions[i]));
				}
				GameObject recommend = mItems[i].FindChildObj("Recommend");
				if (recommend != null)
				{
					recommend.SetActive2(i == mRecommendnum);
				}
				UGUIClickHandler.Get(mItems[i]).onPointerClick = OnClickItem;
			}
			OnHide();
			Value = mValue;
		}

		private bool OnClickSelf(GameObject go, PointerEventData data)
		{
			bool show = !ChoicesZone.activeSelf;
			ChoicesZone.SetActive2(show);
			DropPanl.SetActive2(show);
			return true;
		}

		private bool OnClickItem(GameObject go, PointerEventData data)
		{
			int index = mItems.IndexOf(go);
			OnHide();
			if (index >= 0)
			{
				Value = index;
				if (SelectItemCallBack != null)
				{
					SelectItemCallBack(index);
				}
			}
			return true;
		}

		/// <summary>
		/// Closes the option list.
		/// </summary>
		public void OnHide()
		{
			if (ChoicesZone != null)
			{
				ChoicesZone.SetActive2(false);
			}
			if (DropPanl != null)
			{
				DropPanl.SetActive2(false);
			}
		}

		public void Dispose()
		{
			SelectItemCallBack = null;
			mOptions.Clear();
			mItems.Clear();
		}
	}
}
