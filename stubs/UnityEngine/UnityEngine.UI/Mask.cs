// Stand-in of the Unity engine's UI (UnityEngine.UI): clips the graphics under it to the shape of its own graphic.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Mask : UIBehaviour
	{
		protected Mask()
		{
		}
	}
}
