// Stand-in for DOTween's DG.Tweening.DOTween: makes sequences and kills tweens by target.
namespace DG.Tweening
{
	public static class DOTween
	{
		/// <summary>
		/// An empty sequence that starts playing on the next frame.
		/// </summary>
		public static Sequence Sequence()
		{
			Sequence s = new Sequence();
			TweenManager.Add(s);
			return s;
		}

		/// <summary>
		/// Kills the tweens of a target (a Transform, CanvasGroup, ...); with complete they first jump to their end.
		/// </summary>
		public static int Kill(object targetOrId, bool complete = false)
		{
			return TweenManager.KillTarget(targetOrId, complete);
		}
	}
}
