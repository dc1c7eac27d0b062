// Stand-in of the Unity engine's UI (UnityEngine.UI): a view that scrolls its content; the scroll position moves the content inside the viewport.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		[Serializable]
		public class ScrollRectEvent : UnityEvent<Vector2>
		{
		}

		[SerializeField]
		private RectTransform m_Content;

		[SerializeField]
		private bool m_Horizontal = true;

		[SerializeField]
		private bool m_Vertical = true;

		[SerializeField]
		private RectTransform m_Viewport;

		[SerializeField]
		private Scrollbar m_HorizontalScrollbar;

		[SerializeField]
		private Scrollbar m_VerticalScrollbar;

		[SerializeField]
		private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

		/// <summary>
		/// Unity moves the content by this velocity each frame for inertia; this stub has no such
		/// update, so the velocity never moves anything.
		/// </summary>
		private Vector2 m_Velocity;

		protected ScrollRect()
		{
		}

		public RectTransform content
		{
			get { return m_Content; }
			set { m_Content = value; }
		}

		public bool horizontal
		{
			get { return m_Horizontal; }
			set { m_Horizontal = value; }
		}

		public bool vertical
		{
			get { return m_Vertical; }
			set { m_Vertical = value; }
		}

		public RectTransform viewport
		{
			get { return m_Viewport; }
			set { m_Viewport = value; }
		}

		public Scrollbar horizontalScrollbar
		{
			get { return m_HorizontalScrollbar; }
			set { m_HorizontalScrollbar = value; }
		}

		public Scrollbar verticalScrollbar
		{
			get
			{
				// A scroll view of a placeholder prefab gets the blank "Scrollbar Vertical" child's Scrollbar, as the engine's default scroll view holds.
				if ((object)m_VerticalScrollbar == null && gameObject.mPlaceholder)
				{
					GameObject child = transform.Find("Scrollbar Vertical").gameObject;
					m_VerticalScrollbar = (Scrollbar)child.GetComponentNoCreate(typeof(Scrollbar)) ?? child.AddComponent<Scrollbar>();
				}
				return m_VerticalScrollbar;
			}
			set { m_VerticalScrollbar = value; }
		}

		public ScrollRectEvent onValueChanged
		{
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		public Vector2 velocity
		{
			get { return m_Velocity; }
			set { m_Velocity = value; }
		}

		public void StopMovement()
		{
			m_Velocity = Vector2.zero;
		}

		private RectTransform viewRect
		{
			get { return m_Viewport != null ? m_Viewport : (RectTransform)transform; }
		}

		// How much of the content lies outside the view along an axis (0 when it all fits).
		private float Hidden(int axis)
		{
			if (m_Content == null || viewRect == null)
			{
				return 0f;
			}
			float contentSize = axis == 0 ? m_Content.rect.width : m_Content.rect.height;
			float viewSize = axis == 0 ? viewRect.rect.width : viewRect.rect.height;
			return contentSize - viewSize;
		}

		// The content is laid from the view's top-left: scrolling moves it left and up.
		public float horizontalNormalizedPosition
		{
			get
			{
				float hidden = Hidden(0);
				if (hidden <= 0f)
				{
					return 0f;
				}
				return Mathf.Clamp01(-m_Content.anchoredPosition.x / hidden);
			}
			set { SetNormalizedPosition(value, 0); }
		}

		public float verticalNormalizedPosition
		{
			get
			{
				float hidden = Hidden(1);
				if (hidden <= 0f)
				{
					return 1f;
				}
				return Mathf.Clamp01(1f - m_Content.anchoredPosition.y / hidden);
			}
			set { SetNormalizedPosition(value, 1); }
		}

		public Vector2 normalizedPosition
		{
			get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
			set
			{
				SetNormalizedPosition(value.x, 0);
				SetNormalizedPosition(value.y, 1);
			}
		}

		protected virtual void SetNormalizedPosition(float value, int axis)
		{
			if (m_Content == null)
			{
				return;
			}
			float hidden = Mathf.Max(0f, Hidden(axis));
			Vector2 position = m_Content.anchoredPosition;
			Vector2 old = position;
			if (axis == 0)
			{
				position.x = -Mathf.Clamp01(value) * hidden;
			}
			else
			{
				position.y = (1f - Mathf.Clamp01(value)) * hidden;
			}
			if (position == old)
			{
				return;
			}
			m_Content.anchoredPosition = position;
			m_Velocity = Vector2.zero;
			UpdateScrollbars();
			m_OnValueChanged.Invoke(normalizedPosition);
		}

		/// <summary>
		/// Unity also listens to the scrollbars, so dragging one scrolls the view; this stub only
		/// writes to them.
		/// </summary>
		private void UpdateScrollbars()
		{
			if (m_HorizontalScrollbar != null)
			{
				m_HorizontalScrollbar.Set(horizontalNormalizedPosition, false);
			}
			if (m_VerticalScrollbar != null)
			{
				m_VerticalScrollbar.Set(verticalNormalizedPosition, false);
			}
		}

		public virtual void OnBeginDrag(PointerEventData eventData)
		{
			m_Velocity = Vector2.zero;
		}

		// A drag moves the content with the pointer, on the axes the view scrolls on.
		public virtual void OnDrag(PointerEventData eventData)
		{
			if (m_Content == null || !IsActive())
			{
				return;
			}
			Vector2 position = m_Content.anchoredPosition;
			if (m_Horizontal)
			{
				position.x = Mathf.Clamp(position.x + eventData.delta.x, -Mathf.Max(0f, Hidden(0)), 0f);
			}
			if (m_Vertical)
			{
				position.y = Mathf.Clamp(position.y + eventData.delta.y, 0f, Mathf.Max(0f, Hidden(1)));
			}
			if (position != m_Content.anchoredPosition)
			{
				m_Content.anchoredPosition = position;
				UpdateScrollbars();
				m_OnValueChanged.Invoke(normalizedPosition);
			}
		}

		public virtual void OnEndDrag(PointerEventData eventData)
		{
		}
	}
}
