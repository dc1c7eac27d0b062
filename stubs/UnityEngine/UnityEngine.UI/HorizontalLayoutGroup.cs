// Stand-in of the Unity engine's UI (UnityEngine.UI): lays its children in a row.
namespace UnityEngine.UI
{
	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
		protected HorizontalLayoutGroup()
		{
		}

		internal override float GetPreferredSize(int axis)
		{
			return PreferredSize(axis, false);
		}

		internal override void SetLayout()
		{
			SetChildrenAlongAxis(0, false);
			SetChildrenAlongAxis(1, false);
		}
	}
}
