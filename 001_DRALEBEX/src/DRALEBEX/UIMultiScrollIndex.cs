namespace DRALEBEX
{
	/// <summary>
	/// The data index of one item of a UIMultiScroller (see UIScrollIndexBase).
	/// </summary>
	public class UIMultiScrollIndex : UIScrollIndexBase
	{
	}
}
