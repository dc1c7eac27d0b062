namespace DRALEBEX.MsgPacket
{
	/// <summary>
	/// Module ids of the hero card page.
	/// </summary>
	public enum Module_type
	{
		CARD = 1,
	}
}
