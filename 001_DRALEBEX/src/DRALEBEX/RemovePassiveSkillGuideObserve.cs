/*
 * Removes the player's passive action at the configured skill_pos, when view data and a player
 * exist, then ends the guide immediately.
 */
using UnityEngine;
namespace DRALEBEX
{
	public class RemovePassiveSkillGuideObserve : InstantGuideObserve
	{
		public RemovePassiveSkillGuideObserve()
		{

		}
		protected override void DoGuide()
		{
			GameViewData gameViewData = SimpleSingleton<VMCache>.Instance.ViewData;
			if (gameViewData != null && gameViewData.Player != null)
			{
				VExtUtils.RemovePassiveAction(gameViewData.Player.Model.Uid, mConfig.skill_pos);
			}
			this.EndGuide(true);
		}
	}
}
