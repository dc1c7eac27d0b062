// Stand-in of the Unity engine's UI (UnityEngine.UI): a Graphic that a Mask or RectMask2D above it can clip.
namespace UnityEngine.UI
{
	public abstract class MaskableGraphic : Graphic
	{
	}
}
