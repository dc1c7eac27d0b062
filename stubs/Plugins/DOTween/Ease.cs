// Stand-in for DOTween's DG.Tweening.Ease: the easing curves the game names (OutQuad is the default of a Tweener).
namespace DG.Tweening
{
	public enum Ease
	{
		Linear,
		OutQuad,
		InOutCubic,
	}
}
