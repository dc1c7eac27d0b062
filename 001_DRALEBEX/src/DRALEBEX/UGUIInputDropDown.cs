using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DRALEBEX
{
	/// <summary>
	/// A text field with a list of ready texts: the arrow button opens the list, a chosen text
	/// goes into the field, and the player may type his own instead.
	/// </summary>
	public class UGUIInputDropDown : MonoBehaviour, IDisposable
	{
		public int MaxCharCount = 0;
		public Action<bool> CallBackForShowOptions;

		private InputField mInput;
		private GameObject mArrow;
		private GameObject mOptionsZone;
		private List<string> mOptions = new List<string>();
		private List<GameObject> mItems = new List<GameObject>();
		/// <summary>
		/// Index of the option last chosen, or -1 once the text no longer matches that option.
		/// </summary>
		private int mSelected = -1;

		/// <summary>
		/// The lookup is lazy: once an InputField is found, later calls return at once. The arrow
		/// callback is assigned rather than added, so binding again does not stack it.
		/// </summary>
		private void Bind()
		{
			if (mInput != null)
			{
				return;
			}
			mInput = GetComponentInChildren<InputField>();
			if (mInput == null)
			{
				mInput = gameObject.GetChildUIScript<InputField>("InputField");
			}
			mArrow = gameObject.FindChildObj("Arrow");
			mOptionsZone = gameObject.FindChildObj("Options");
			if (mArrow != null)
			{
				UGUIClickHandler.Get(mArrow).onPointerClick = OnClickArrow;
			}
			if (mInput != null)
			{
				mInput.onValueChanged.AddListener(OnInputChanged);
			}
		}

		/// <summary>
		/// The item objects are kept; the next AddOptions hides any items beyond the new option
		/// count.
		/// </summary>
		public void ClearOptions()
		{
			mOptions.Clear();
			mSelected = -1;
		}

		public void AddOptions(List<string> options)
		{
			Bind();
			mOptions.AddRange(options);
			if (mOptionsZone == null)
			{
				return;
			}
			Transform zone = mOptionsZone.transform;
			// The first stored item is the template for clones. When none is stored yet, the
			// zone's first child is used, or an "Item" child if there are no children.
			Transform template = mItems.Count > 0 ? mItems[0].transform : zone.childCount > 0 ? zone.GetChild(0) : zone.Find("Item");
			if (mItems.Count == 0 && template != null)
			{
				mItems.Add(template.gameObject);
			}
			// One item per option. Without a template, options beyond the existing items get no
			// row.
			while (mItems.Count < mOptions.Count && template != null)
			{
				mItems.Add(Instantiate(template.gameObject, zone, false) as GameObject);
			}
			for (int i = 0; i < mItems.Count; i++)
			{
				bool show = i < mOptions.Count;
				mItems[i].SetActive2(show);
				if (show)
				{
					Text text = mItems[i].GetComponentInChildren<Text>();
					if (text != null)
					{
						text.SetText(mOptions[i]);
					}
					UGUIClickHandler.Get(mItems[i]).onPointerClick = OnClickOption;
				}
			}
			ShowOptions(false);
		}

		/// <summary>
		/// The text to send: the chosen ready text (isDefault stays true) or the typed one
		/// (isDefault false), cut to MaxCharCount.
		/// </summary>
		public string GetDefaultMsg(ref bool isDefault)
		{
			Bind();
			string text = mInput != null ? mInput.text : string.Empty;
			// The text counts as the default only while it still equals the chosen option. This is
			// checked before any cut.
			isDefault = mSelected >= 0 && mSelected < mOptions.Count && text == mOptions[mSelected];
			// Zero or less means no limit. For example, with MaxCharCount 5, "abcdefg" becomes
			// "abcde".
			if (MaxCharCount > 0 && text != null && text.Length > MaxCharCount)
			{
				text = text.Substring(0, MaxCharCount);
			}
			return text;
		}

		private bool OnClickArrow(GameObject go, PointerEventData data)
		{
			ShowOptions(mOptionsZone != null && !mOptionsZone.activeSelf);
			return true;
		}

		private bool OnClickOption(GameObject go, PointerEventData data)
		{
			int index = mItems.IndexOf(go);
			if (index >= 0 && index < mOptions.Count && mInput != null)
			{
				// The text is set before mSelected, because the change callback it triggers
				// compares against the previous selection.
				mInput.text = mOptions[index];
				mSelected = index;
			}
			ShowOptions(false);
			return true;
		}

		private void OnInputChanged(string text)
		{
			// Any edit that moves away from the chosen text drops the selection.
			if (mSelected >= 0 && mSelected < mOptions.Count && text != mOptions[mSelected])
			{
				mSelected = -1;
			}
		}

		private void ShowOptions(bool show)
		{
			if (mOptionsZone != null)
			{
				mOptionsZone.SetActive2(show);
			}
			if (CallBackForShowOptions != null)
			{
				CallBackForShowOptions(show);
			}
		}

		public void RemoveAllHandler()
		{
			CallBackForShowOptions = null;
			if (mInput != null)
			{
				mInput.onValueChanged.RemoveListener(OnInputChanged);
			}
		}

		public void Dispose()
		{
			RemoveAllHandler();
			mOptions.Clear();
			mItems.Clear();
		}
	}
}
