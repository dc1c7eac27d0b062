/*
 * Holds fog-of-war vision settings for an entity; Reset restores zero ranges, vision on and
 * non-static.
 */
namespace DRALEBEX
{
	public class KFowRevealerInfo: KProperty
	{
		public LFixed visionRange;

		public bool hasFowVision;

		public bool isStatic;

		public LFixed visionRangeForEnemy;

		public KFowRevealerInfo()
		{
		}

		public override void Reset()
		{
			base.Reset();
			visionRange = LFixed.zero;
			hasFowVision = true;
			isStatic = false;
			visionRangeForEnemy = LFixed.zero;
		}
	}
}
