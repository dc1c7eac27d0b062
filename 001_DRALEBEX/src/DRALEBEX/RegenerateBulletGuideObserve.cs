/*
 * Toggles VMConfig.RegenerateBullet, flipping its current value, and ends the guide at once.
 */
using UnityEngine;
namespace DRALEBEX
{
    public class RegenerateBulletGuideObserve : InstantGuideObserve
    {
        public RegenerateBulletGuideObserve()
        {

        }
        protected override void DoGuide()
        {
            VMConfig.RegenerateBullet = !VMConfig.RegenerateBullet;
			this.EndGuide(true);
        }
    }
}
