namespace xc.ugui
{
	/// <summary>
	/// Icon sizes of the hero introduction.
	/// </summary>
	public enum IconComponentSize
	{
		LARGE_X = 0,
	}
}
