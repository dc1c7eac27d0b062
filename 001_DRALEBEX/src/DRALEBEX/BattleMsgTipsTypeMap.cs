namespace DRALEBEX
{
	/// <summary>
	/// Kinds of the battle tip messages sent from the big map.
	/// </summary>
	public enum BattleMsgTipsTypeMap
	{
		_Map = 1,
	}
}
