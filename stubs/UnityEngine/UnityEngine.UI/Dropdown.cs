// Stand-in of the Unity engine's UI (UnityEngine.UI): a list of options with one chosen; a click opens the list as child items the player can click.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Dropdown : Selectable, IPointerClickHandler, ISubmitHandler
	{
		[Serializable]
		public class OptionData
		{
			[SerializeField]
			private string m_Text;

			public OptionData()
			{
			}

			public OptionData(string text)
			{
				this.text = text;
			}

			public string text
			{
				get { return m_Text; }
				set { m_Text = value; }
			}
		}

		[Serializable]
		public class OptionDataList
		{
			[SerializeField]
			private List<OptionData> m_Options;

			public OptionDataList()
			{
				options = new List<OptionData>();
			}

			public List<OptionData> options
			{
				get { return m_Options; }
				set { m_Options = value; }
			}
		}

		[Serializable]
		public class DropdownEvent : UnityEvent<int>
		{
		}

		// The name of the child that holds the open list, as the engine names it.
		internal const string kListName = "Dropdown List";

		[SerializeField]
		private Text m_CaptionText;

		[SerializeField]
		private int m_Value;

		[SerializeField]
		private OptionDataList m_Options = new OptionDataList();

		[SerializeField]
		private DropdownEvent m_OnValueChanged = new DropdownEvent();

		private GameObject m_Dropdown;

		protected Dropdown()
		{
		}

		public Text captionText
		{
			get { return m_CaptionText; }
			set
			{
				m_CaptionText = value;
				RefreshShownValue();
			}
		}

		public List<OptionData> options
		{
			get { return m_Options.options; }
			set
			{
				m_Options.options = value;
				RefreshShownValue();
			}
		}

		public DropdownEvent onValueChanged
		{
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		public int value
		{
			get { return m_Value; }
			set { Set(value); }
		}

		private void Set(int value, bool sendCallback = true)
		{
			if (value == m_Value || options.Count == 0)
			{
				return;
			}
			m_Value = Mathf.Clamp(value, 0, options.Count - 1);
			RefreshShownValue();
			if (sendCallback)
			{
				m_OnValueChanged.Invoke(m_Value);
			}
		}

		protected override void Awake()
		{
			base.Awake();
			if (m_CaptionText == null)
			{
				Transform label = transform.Find("Label");
				if (label != null)
				{
					// A dropdown of a placeholder prefab gets the blank "Label" child's Text, as the engine's default dropdown holds.
					m_CaptionText = (Text)label.gameObject.GetComponentNoCreate(typeof(Text)) ?? (gameObject.mPlaceholder ? label.gameObject.AddComponent<Text>() : null);
				}
			}
			RefreshShownValue();
		}

		// The caption shows the chosen option.
		public void RefreshShownValue()
		{
			OptionData data = null;
			if (options.Count > 0)
			{
				data = options[Mathf.Clamp(m_Value, 0, options.Count - 1)];
			}
			if (m_CaptionText != null)
			{
				m_CaptionText.text = data != null && data.text != null ? data.text : "";
			}
		}

		public void AddOptions(List<OptionData> options)
		{
			this.options.AddRange(options);
			RefreshShownValue();
		}

		public void AddOptions(List<string> options)
		{
			for (int i = 0; i < options.Count; i++)
			{
				this.options.Add(new OptionData(options[i]));
			}
			RefreshShownValue();
		}

		public void ClearOptions()
		{
			options.Clear();
			m_Value = 0;
			RefreshShownValue();
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			Show();
		}

		public virtual void OnSubmit(BaseEventData eventData)
		{
			Show();
		}

		// Opens the list: a child with an item (a Toggle and its label) for each option, the chosen one on.
		public void Show()
		{
			// Unity clones the dropdown's template child and adds a click-blocking overlay; this
			// stub builds bare items with no template or blocker.
			if (!IsActive() || !IsInteractable() || m_Dropdown != null)
			{
				return;
			}
			m_Dropdown = new GameObject(kListName);
			m_Dropdown.AddComponent<RectTransform>();
			m_Dropdown.transform.SetParent(transform, false);
			for (int i = 0; i < options.Count; i++)
			{
				OptionData data = options[i];
				GameObject item = new GameObject("Item " + i + ": " + (data.text ?? ""));
				item.AddComponent<RectTransform>();
				item.transform.SetParent(m_Dropdown.transform, false);
				GameObject label = new GameObject("Item Label");
				label.AddComponent<RectTransform>();
				label.transform.SetParent(item.transform, false);
				label.AddComponent<Text>().text = data.text;
				Toggle toggle = item.AddComponent<Toggle>();
				toggle.isOn = i == m_Value;
				int index = i;
				toggle.onValueChanged.AddListener(x => OnSelectItem(index));
			}
		}

		private void OnSelectItem(int index)
		{
			value = index;
			Hide();
		}

		/// <summary>
		/// Unity fades the list out and destroys it after the fade; this stub destroys it at once.
		/// </summary>
		public void Hide()
		{
			if (m_Dropdown != null)
			{
				GameObject list = m_Dropdown;
				m_Dropdown = null;
				Destroy(list);
			}
			Select();
		}

		protected override void OnDisable()
		{
			if (m_Dropdown != null)
			{
				Destroy(m_Dropdown);
				m_Dropdown = null;
			}
			base.OnDisable();
		}
	}
}
