/*
 * Stores a stone count that Reset sets back to zero.
 */
namespace DRALEBEX
{
	public class KGemStoneInfo: KProperty
	{
		public int StoneCount;

		public KGemStoneInfo()
		{
		}

		public override void Reset()
		{
			base.Reset();
			StoneCount = 0;
		}
	}
}
