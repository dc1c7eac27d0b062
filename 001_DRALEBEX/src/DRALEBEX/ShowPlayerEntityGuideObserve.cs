/*
 * Makes the player entity visible again and re-enables its updates, then ends the guide; with no
 * view data or player it only ends.
 */
using UnityEngine;
namespace DRALEBEX
{
	public class ShowPlayerEntityGuideObserve : InstantGuideObserve
	{
		public ShowPlayerEntityGuideObserve()
		{

		}
		protected override void DoGuide()
		{
			GameViewData gameViewData = SimpleSingleton<VMCache>.Instance.ViewData;
			if (gameViewData != null)
			{
				ViewEntity player = gameViewData.Player;
				if (player != null)
				{
					player.UpdateActive = true;
					player.mGameObject.SetActive2(true);
				}
			}
			this.EndGuide(true);
		}
	}
}
