// Stand-in of the Unity engine's UI (UnityEngine.UI): lays its children in cells of one size, row by row, as many to a row as the width holds.
namespace UnityEngine.UI
{
	/// <summary>
	/// Unity's grid also has a start corner, start axis and row or column constraint; this stub
	/// always fills rows from the upper left.
	/// </summary>
	public class GridLayoutGroup : LayoutGroup
	{
		[SerializeField]
		protected Vector2 m_CellSize = new Vector2(100, 100);

		[SerializeField]
		protected Vector2 m_Spacing = Vector2.zero;

		protected GridLayoutGroup()
		{
		}

		public Vector2 cellSize
		{
			get { return m_CellSize; }
			set { m_CellSize = value; }
		}

		public Vector2 spacing
		{
			get { return m_Spacing; }
			set { m_Spacing = value; }
		}

		private int ColumnCount(int childCount)
		{
			float width = rectTransform.rect.width - padding.horizontal;
			int columns = Mathf.Max(1, Mathf.FloorToInt((width + m_Spacing.x + 0.001f) / (m_CellSize.x + m_Spacing.x)));
			return Mathf.Min(columns, Mathf.Max(1, childCount));
		}

		internal override float GetPreferredSize(int axis)
		{
			int count = rectChildren.Count;
			int columns = ColumnCount(count);
			int rows = count == 0 ? 0 : (count + columns - 1) / columns;
			if (axis == 0)
			{
				return padding.horizontal + columns * m_CellSize.x + Mathf.Max(0, columns - 1) * m_Spacing.x;
			}
			return padding.vertical + rows * m_CellSize.y + Mathf.Max(0, rows - 1) * m_Spacing.y;
		}

		internal override void SetLayout()
		{
			int count = rectChildren.Count;
			int columns = ColumnCount(count);
			int rows = count == 0 ? 0 : (count + columns - 1) / columns;
			float startX = GetStartOffset(0, columns * m_CellSize.x + Mathf.Max(0, columns - 1) * m_Spacing.x);
			float startY = GetStartOffset(1, rows * m_CellSize.y + Mathf.Max(0, rows - 1) * m_Spacing.y);
			int i = 0;
			foreach (RectTransform child in rectChildren)
			{
				child.sizeDelta = m_CellSize;
				SetChildAlongAxis(child, 0, startX + (m_CellSize.x + m_Spacing.x) * (i % columns));
				SetChildAlongAxis(child, 1, startY + (m_CellSize.y + m_Spacing.y) * (i / columns));
				i++;
			}
		}
	}
}
