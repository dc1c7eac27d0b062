namespace UI_CommonFunction
{
	/// <summary>
	/// Reward kinds of the battle card challenges.
	/// </summary>
	public class E_CardStateType
	{
		public const int SUCCESS_CHAPTER = 1;
	}
}
