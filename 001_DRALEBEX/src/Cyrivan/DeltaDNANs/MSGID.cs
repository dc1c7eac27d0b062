namespace Cyrivan.DeltaDNANs
{
	/// <summary>
	/// Commands that the screens put on the pipe to the battle kernel.
	/// </summary>
	public enum MSGID
	{
		EclearVInput = 1,
	}
}
