// Stand-in of the Unity engine's UI (UnityEngine.UI): clips the graphics under it to its rect.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class RectMask2D : UIBehaviour
	{
		protected RectMask2D()
		{
		}
	}
}
