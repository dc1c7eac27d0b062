// Stand-in for DOTween's DG.Tweening.TweenCallback: a callback with no arguments (OnComplete, sequence callbacks).
namespace DG.Tweening
{
	public delegate void TweenCallback();
}
