// Stand-in for DOTween's DG.Tweening.LoopType: Restart plays each loop from the start, Yoyo plays every second loop backwards.
namespace DG.Tweening
{
	public enum LoopType
	{
		Restart,
		Yoyo,
	}
}
