/*
 * Tells the AI of entity hero_inst to stop, passing true, and ends the guide at once.
 */
using UnityEngine;
namespace DRALEBEX
{
	public class StopBastionAttackGuideObserve : InstantGuideObserve
	{
		public StopBastionAttackGuideObserve()
		{

		}
		protected override void DoGuide()
		{
			VExtUtils.SendStopTargetAI(this.mConfig.hero_inst, true);
			this.EndGuide(true);
		}
	}
}
