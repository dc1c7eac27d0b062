namespace DRALEBEX.MsgPacket
{
	/// <summary>
	/// FunctionBlock block types of the card pages; 2 is the card block, as PanelRuneCards passes it.
	/// </summary>
	public enum Module_type
	{
		CARD = 2,
	}
}
