namespace xc.ugui
{
	/// <summary>
	/// Icon sizes of the hero introduction.
	/// </summary>
	public class IconComponentSize
	{
		public const int LARGE_X = 0;
	}
}
