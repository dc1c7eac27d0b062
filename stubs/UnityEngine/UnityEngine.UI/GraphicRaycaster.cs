// Stand-in of the Unity engine's UI (UnityEngine.UI): marks a canvas whose graphics take pointer presses; without it the canvas lets presses through.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(Canvas))]
	public class GraphicRaycaster : UIBehaviour
	{
		protected GraphicRaycaster()
		{
		}
	}
}
