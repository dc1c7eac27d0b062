// Stand-in for DOTween's DG.Tweening.RotateMode: Fast takes the shortest way to the end angles, FastBeyond360 turns through the whole difference.
namespace DG.Tweening
{
	public enum RotateMode
	{
		Fast,
		FastBeyond360,
	}
}
