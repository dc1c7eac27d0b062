namespace DRALEBEX
{
	/// <summary>
	/// The row kinds of UGUIScrollPanelV.InitItemType.
	/// </summary>
	public enum EScrollItemType
	{
		E_ITEM_DEFAULT = 0,
		E_ITEM_CHAT = 5,
	}
}
