namespace PWorld
{
	/// <summary>
	/// In-fight chat message kinds.
	/// </summary>
	public enum ChatConst
	{
		QuickChat = 1,
	}
}
