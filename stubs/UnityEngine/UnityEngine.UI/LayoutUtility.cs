// Stand-in of the Unity engine's UI (UnityEngine.UI): the preferred size of a rect, as the layout components on it give it.
namespace UnityEngine.UI
{
	internal static class LayoutUtility
	{
		// The largest preferred size the object's text, image and layout group give along the axis, unless a LayoutElement sets it.
		internal static float GetPreferredSize(RectTransform rect, int axis)
		{
			if (rect == null)
			{
				return 0f;
			}
			LayoutElement element = rect.GetComponent<LayoutElement>();
			if (element != null && element.enabled)
			{
				float set = axis == 0 ? element.preferredWidth : element.preferredHeight;
				if (set >= 0f)
				{
					return set;
				}
			}
			float size = 0f;
			foreach (Component c in rect.GetComponents<Component>())
			{
				Behaviour b = c as Behaviour;
				if (b == null || !b.enabled)
				{
					continue;
				}
				if (c is Text)
				{
					size = Mathf.Max(size, axis == 0 ? ((Text)c).preferredWidth : ((Text)c).preferredHeight);
				}
				else if (c is Image)
				{
					size = Mathf.Max(size, axis == 0 ? ((Image)c).preferredWidth : ((Image)c).preferredHeight);
				}
				else if (c is LayoutGroup)
				{
					size = Mathf.Max(size, ((LayoutGroup)c).GetPreferredSize(axis));
				}
			}
			return size;
		}
	}
}
