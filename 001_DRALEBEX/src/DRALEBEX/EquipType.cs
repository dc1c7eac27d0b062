namespace DRALEBEX
{
	/// <summary>
	/// Item feature types that the buy screen opens as gifts or resources.
	/// </summary>
	public enum EquipType
	{
		ITEM_GIFT = 1,
		ITEM_RESOURCE = 2,
	}
}
