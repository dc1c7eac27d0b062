// Stand-in of the Unity engine's UI (UnityEngine.UI): overrides the preferred size a layout gives its object (a negative value leaves it alone).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class LayoutElement : UIBehaviour
	{
		[SerializeField]
		private float m_PreferredWidth = -1;

		[SerializeField]
		private float m_PreferredHeight = -1;

		protected LayoutElement()
		{
		}

		public virtual float preferredWidth
		{
			get { return m_PreferredWidth; }
			set { m_PreferredWidth = value; }
		}

		public virtual float preferredHeight
		{
			get { return m_PreferredHeight; }
			set { m_PreferredHeight = value; }
		}
	}
}
