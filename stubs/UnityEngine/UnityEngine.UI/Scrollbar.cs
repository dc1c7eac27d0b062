// Stand-in of the Unity engine's UI (UnityEngine.UI): the bar that shows and sets how far a ScrollRect is scrolled.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Scrollbar : Selectable
	{
		[Serializable]
		public class ScrollEvent : UnityEvent<float>
		{
		}

		[Range(0f, 1f)]
		[SerializeField]
		private float m_Value;

		[Range(0f, 1f)]
		[SerializeField]
		private float m_Size = 0.2f;

		[SerializeField]
		private ScrollEvent m_OnValueChanged = new ScrollEvent();

		protected Scrollbar()
		{
		}

		public float value
		{
			get { return m_Value; }
			set { Set(value, true); }
		}

		public float size
		{
			get { return m_Size; }
			set { m_Size = Mathf.Clamp01(value); }
		}

		public ScrollEvent onValueChanged
		{
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		/// <summary>
		/// Unity also moves the handle here; this stub draws nothing.
		/// </summary>
		internal void Set(float input, bool sendCallback)
		{
			float newValue = Mathf.Clamp01(input);
			if (m_Value == newValue)
			{
				return;
			}
			m_Value = newValue;
			if (sendCallback)
			{
				m_OnValueChanged.Invoke(newValue);
			}
		}
	}
}
