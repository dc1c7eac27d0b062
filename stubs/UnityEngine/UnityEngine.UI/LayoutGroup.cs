// Stand-in of the Unity engine's UI (UnityEngine.UI): the base of the components that lay out their active children inside their own rect.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class LayoutGroup : UIBehaviour
	{
		[SerializeField]
		protected RectOffset m_Padding = new RectOffset();

		[SerializeField]
		protected TextAnchor m_ChildAlignment = TextAnchor.UpperLeft;

		protected LayoutGroup()
		{
			if (m_Padding == null)
			{
				m_Padding = new RectOffset();
			}
		}

		public RectOffset padding
		{
			get { return m_Padding; }
			set { m_Padding = value; }
		}

		public TextAnchor childAlignment
		{
			get { return m_ChildAlignment; }
			set { m_ChildAlignment = value; }
		}

		protected RectTransform rectTransform
		{
			get { return transform as RectTransform; }
		}

		// The children the layout places: active, with a rect.
		protected List<RectTransform> rectChildren
		{
			get
			{
				List<RectTransform> list = new List<RectTransform>();
				Transform t = transform;
				for (int i = 0; i < t.childCount; i++)
				{
					RectTransform rect = t.GetChild(i) as RectTransform;
					if (rect != null && rect.gameObject.activeInHierarchy)
					{
						list.Add(rect);
					}
				}
				return list;
			}
		}

		internal abstract float GetPreferredSize(int axis);

		// Places the children; called by LayoutRebuilder.
		internal abstract void SetLayout();

		// Where along an axis content of the given size starts, by the child alignment (0 start, 0.5 middle, 1 end).
		protected float GetStartOffset(int axis, float requiredSpaceWithoutPadding)
		{
			float requiredSpace = requiredSpaceWithoutPadding + (axis == 0 ? padding.horizontal : padding.vertical);
			float availableSpace = axis == 0 ? rectTransform.rect.width : rectTransform.rect.height;
			float surplusSpace = availableSpace - requiredSpace;
			float alignment = axis == 0 ? ((int)childAlignment % 3) * 0.5f : ((int)childAlignment / 3) * 0.5f;
			return (axis == 0 ? padding.left : padding.top) + surplusSpace * alignment;
		}

		// Anchors the child to the group's top-left and puts its edge at pos along the axis.
		protected void SetChildAlongAxis(RectTransform rect, int axis, float pos)
		{
			if (rect == null)
			{
				return;
			}
			rect.anchorMin = new Vector2(0f, 1f);
			rect.anchorMax = new Vector2(0f, 1f);
			Vector2 anchoredPosition = rect.anchoredPosition;
			if (axis == 0)
			{
				anchoredPosition.x = pos + rect.sizeDelta.x * rect.pivot.x;
			}
			else
			{
				anchoredPosition.y = -pos - rect.sizeDelta.y * (1f - rect.pivot.y);
			}
			rect.anchoredPosition = anchoredPosition;
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			if (rectTransform != null)
			{
				LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
			}
		}
	}
}
