using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DRALEBEX
{
	/// <summary>
	/// The match-server drop-down: a UGUIDropDown whose options are zones with their delay.
	/// </summary>
	public class UGUIMatchServerDropDown : MonoBehaviour, IDisposable
	{
		public class OptionDataExtern
		{
			public string Name;
			public int NetDelay;
			public int ZoneId;

			public OptionDataExtern(string name, int netDelay, int zoneId)
			{
				Name = name;
				NetDelay = netDelay;
				ZoneId = zoneId;
			}

			public string Text
			{
				get { return Name + " " + NetDelay + "ms"; }
			}
		}

		public GameObject DropPanl;
		public GameObject ChoicesZone;
		public Text Label;
		public Action<int> SelectItemCallBack;

		private int mRecommendnum = -1;

		private List<OptionDataExtern> mOptions = new List<OptionDataExtern>();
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
					Label.SetText(value >= 0 && value < mOptions.Count ? mOptions[value].Text : string.Empty);
				}
			}
		}

		public void ClearOptions()
		{
			mOptions.Clear();
		}

		public void AddOptions(List<OptionDataExtern> options)
		{
			mOptions.AddRange(options);
		}

		/// <summary>
		/// Replaces the options with the ones given (new delays) and builds the list again.
		/// </summary>
		public void UpdateDate(List<OptionDataExtern> options)
		{
			mOptions.Clear();
			mOptions.AddRange(options);
			Create();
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
					text.SetText(mOptions[i].Text);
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
