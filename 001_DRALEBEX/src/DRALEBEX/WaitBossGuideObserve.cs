/*
 * Ends the guide on the first late-timer tick where the view data has a boss with a model that is
 * active. DoGuide only registers OnUpdates, and EndGuide removes it. OnUpdates returns true on the
 * tick it ends the guide and false while it waits.
 */
using UnityEngine;
namespace DRALEBEX
{
	public class WaitBossGuideObserve : InstantGuideObserve
	{
		public WaitBossGuideObserve()
		{

		}
		public override void EndGuide(bool playNext = true)
		{
			base.EndGuide(playNext);
			BattleTimer.TryRemoveLateTimerHandler(OnUpdates);
		}
		protected override void DoGuide()
		{
			SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(this.OnUpdates);
		}

		bool OnUpdates(float t)
		{
			if (CheckExist())
			{
				this.EndGuide(true);
				return true;
			}
			return false;
		}

		bool CheckExist()
		{
			GameViewData gameViewData = SimpleSingleton<VMCache>.Instance.ViewData;
			if (gameViewData != null)
			{
				ViewEntity bossView = gameViewData.Boss;
				if (bossView != null && bossView.Model != null && bossView.Active)
				{
					return true;
				}
			}
			return false;
		}
	}
}
