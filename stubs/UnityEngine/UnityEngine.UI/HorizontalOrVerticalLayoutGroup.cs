// Stand-in of the Unity engine's UI (UnityEngine.UI): lays its children in a row or a column, spaced apart.
namespace UnityEngine.UI
{
	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		[SerializeField]
		protected float m_Spacing = 0;

		public float spacing
		{
			get { return m_Spacing; }
			set { m_Spacing = value; }
		}

		// Along the axis: the children one after another; across it: the largest child.
		protected float PreferredSize(int axis, bool isVertical)
		{
			bool alongAxis = (axis == 1) == isVertical;
			float size = 0f;
			int count = 0;
			foreach (RectTransform child in rectChildren)
			{
				float childSize = Mathf.Max(LayoutUtility.GetPreferredSize(child, axis), axis == 0 ? child.sizeDelta.x : child.sizeDelta.y);
				size = alongAxis ? size + childSize : Mathf.Max(size, childSize);
				count++;
			}
			if (alongAxis && count > 1)
			{
				size += spacing * (count - 1);
			}
			return size + (axis == 0 ? padding.horizontal : padding.vertical);
		}

		protected void SetChildrenAlongAxis(int axis, bool isVertical)
		{
			bool alongAxis = (axis == 1) == isVertical;
			float innerSize = PreferredSize(axis, isVertical) - (axis == 0 ? padding.horizontal : padding.vertical);
			if (alongAxis)
			{
				float pos = GetStartOffset(axis, innerSize);
				foreach (RectTransform child in rectChildren)
				{
					SetChildAlongAxis(child, axis, pos);
					pos += (axis == 0 ? child.sizeDelta.x : child.sizeDelta.y) + spacing;
				}
			}
			else
			{
				foreach (RectTransform child in rectChildren)
				{
					float childSize = axis == 0 ? child.sizeDelta.x : child.sizeDelta.y;
					SetChildAlongAxis(child, axis, GetStartOffset(axis, childSize));
				}
			}
		}
	}
}
