/*
 * Removes the configured buff from one entity and ends immediately. The entity is hero_inst when
 * that is nonzero, otherwise the player's Uid; if neither is available, nothing is removed.
 */
using UnityEngine;
namespace DRALEBEX
{
	public class RemoveBuffGuideObserve : InstantGuideObserve
	{
		public RemoveBuffGuideObserve()
		{

		}
		protected override void DoGuide()
		{
			int entid = -1;
			if (mConfig.hero_inst != 0)
			{
				entid = mConfig.hero_inst;
			}
			else
			{
				GameViewData gameViewData = SimpleSingleton<VMCache>.Instance.ViewData;
				if (gameViewData != null && gameViewData.Player != null)
				{
					entid = gameViewData.Player.Model.Uid;
				}
			}
			if (entid != -1)
			{
				VExtUtils.AddOrRemoveBuff(entid, mConfig.buff_id, false);
			}

			this.EndGuide(true);
		}
	}
}
