// Stand-in of the Unity engine's UI (UnityEngine.UI): an editable text box; typed characters pass its validator and limit, and it reports edits and the end of editing.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class InputField : Selectable, IPointerClickHandler, ISubmitHandler
	{
		public delegate char OnValidateInput(string text, int charIndex, char addedChar);

		[Serializable]
		public class SubmitEvent : UnityEvent<string>
		{
		}

		[Serializable]
		public class OnChangeEvent : UnityEvent<string>
		{
		}

		[SerializeField]
		protected Text m_TextComponent;

		[SerializeField]
		protected Graphic m_Placeholder;

		[SerializeField]
		private int m_CharacterLimit = 0;

		[SerializeField]
		private SubmitEvent m_OnEndEdit = new SubmitEvent();

		[SerializeField]
		private OnChangeEvent m_OnValueChanged = new OnChangeEvent();

		[SerializeField]
		private OnValidateInput m_OnValidateInput;

		[SerializeField]
		protected string m_Text = string.Empty;

		private bool m_HasFocus;

		protected InputField()
		{
		}

		public Text textComponent
		{
			get { return m_TextComponent; }
			set
			{
				m_TextComponent = value;
				UpdateLabel();
			}
		}

		public Graphic placeholder
		{
			get
			{
				// An input field of a placeholder prefab gets the blank "Placeholder" child's Text, as the engine's default input field holds.
				if ((object)m_Placeholder == null && gameObject.mPlaceholder)
				{
					GameObject child = transform.Find("Placeholder").gameObject;
					m_Placeholder = (Graphic)child.GetComponentNoCreate(typeof(Text)) ?? child.AddComponent<Text>();
				}
				return m_Placeholder;
			}
			set { m_Placeholder = value; }
		}

		public int characterLimit
		{
			get { return m_CharacterLimit; }
			set
			{
				m_CharacterLimit = Math.Max(0, value);
				if (m_CharacterLimit > 0 && m_Text.Length > m_CharacterLimit)
				{
					SetText(m_Text.Substring(0, m_CharacterLimit), true);
				}
			}
		}

		public SubmitEvent onEndEdit
		{
			get { return m_OnEndEdit; }
			set { m_OnEndEdit = value; }
		}

		public OnChangeEvent onValueChanged
		{
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		public OnValidateInput onValidateInput
		{
			get { return m_OnValidateInput; }
			set { m_OnValidateInput = value; }
		}

		public bool isFocused
		{
			get { return m_HasFocus; }
		}

		public string text
		{
			get { return m_Text; }
			set { SetText(value, true); }
		}

		private void SetText(string value, bool sendCallback)
		{
			if (text == value)
			{
				return;
			}
			if (value == null)
			{
				value = "";
			}
			m_Text = m_CharacterLimit > 0 && value.Length > m_CharacterLimit ? value.Substring(0, m_CharacterLimit) : value;
			if (sendCallback)
			{
				SendOnValueChanged();
			}
			UpdateLabel();
		}

		private void SendOnValueChanged()
		{
			if (m_OnValueChanged != null)
			{
				m_OnValueChanged.Invoke(text);
			}
		}

		private void SendOnSubmit()
		{
			if (m_OnEndEdit != null)
			{
				m_OnEndEdit.Invoke(m_Text);
			}
		}

		// The label shows the text; the placeholder shows only while the text is empty.
		protected void UpdateLabel()
		{
			if (m_TextComponent != null)
			{
				m_TextComponent.text = m_Text;
			}
			if (m_Placeholder != null)
			{
				m_Placeholder.enabled = string.IsNullOrEmpty(m_Text);
			}
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			UpdateLabel();
		}

		protected override void OnDisable()
		{
			DeactivateInputField();
			base.OnDisable();
		}

		// One typed character: the validator may change or refuse it, and the limit stops it.
		protected virtual void Append(char input)
		{
			if (m_CharacterLimit > 0 && m_Text.Length >= m_CharacterLimit)
			{
				return;
			}
			if (m_OnValidateInput != null)
			{
				input = m_OnValidateInput(m_Text, m_Text.Length, input);
			}
			if (input == 0)
			{
				return;
			}
			m_Text += input;
		}

		// What the on-screen keyboard hands over: the field's new text, character by character after the part it already has.
		internal void ReceiveKeyboardText(string typed)
		{
			string before = m_Text;
			m_Text = string.Empty;
			foreach (char c in typed ?? string.Empty)
			{
				Append(c);
			}
			if (m_Text != before)
			{
				SendOnValueChanged();
			}
			UpdateLabel();
		}

		public void ActivateInputField()
		{
			if (!IsActive() || !IsInteractable())
			{
				return;
			}
			m_HasFocus = true;
		}

		public void DeactivateInputField()
		{
			if (!m_HasFocus)
			{
				return;
			}
			m_HasFocus = false;
			SendOnSubmit();
		}

		public override void OnSelect(BaseEventData eventData)
		{
			base.OnSelect(eventData);
			ActivateInputField();
		}

		public override void OnDeselect(BaseEventData eventData)
		{
			DeactivateInputField();
			base.OnDeselect(eventData);
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left)
			{
				return;
			}
			ActivateInputField();
		}

		public virtual void OnSubmit(BaseEventData eventData)
		{
			if (!IsActive() || !IsInteractable())
			{
				return;
			}
			if (!isFocused)
			{
				ActivateInputField();
			}
		}
	}
}
