namespace DRALEBEX
{
	/// <summary>
	/// Item feature types that the buy screen opens as resources.
	/// </summary>
	public enum EquipType
	{
		ITEM_RESOURCE = 2,
	}
}
