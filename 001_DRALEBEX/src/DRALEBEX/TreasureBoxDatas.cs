using System.Collections.Generic;

namespace DRALEBEX
{
	/// <summary>
	/// The rewards of the last opened box or gift, shown by PanelGetgiftitems and PanelReceiveTreasureBoxTips.
	/// </summary>
	public class TreasureBoxDatas : SimpleSingleton<TreasureBoxDatas>
	{
		public List<ItemdataInfo> mItemdataInfo = new List<ItemdataInfo>();
	}
}
