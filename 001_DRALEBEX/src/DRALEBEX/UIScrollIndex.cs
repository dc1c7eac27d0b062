namespace DRALEBEX
{
	/// <summary>
	/// The data index of one item of a UIScroller (see UIScrollIndexBase).
	/// </summary>
	public class UIScrollIndex : UIScrollIndexBase
	{
	}
}
