namespace DRALEBEX
{
	/// <summary>
	/// One reward line of a tip or gift list: the item id and how many of it.
	/// </summary>
	public class ItemdataInfo
	{
		public uint ItemId;
		public long ItemCnt;
		public bool IsRepeat;
		public bool mIspermanent;
		public long mCanUseDayCnt;
	}
}
