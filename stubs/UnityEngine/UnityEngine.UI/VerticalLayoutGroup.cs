// Stand-in of the Unity engine's UI (UnityEngine.UI): lays its children in a column.
namespace UnityEngine.UI
{
	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
		protected VerticalLayoutGroup()
		{
		}

		internal override float GetPreferredSize(int axis)
		{
			return PreferredSize(axis, true);
		}

		internal override void SetLayout()
		{
			SetChildrenAlongAxis(0, true);
			SetChildrenAlongAxis(1, true);
		}
	}
}
