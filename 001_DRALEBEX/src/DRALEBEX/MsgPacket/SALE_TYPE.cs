namespace DRALEBEX.MsgPacket
{
	/// <summary>
	/// How a hero card is got.
	/// </summary>
	public enum SALE_TYPE
	{
		TYPE_TASK = 1,
	}
}
