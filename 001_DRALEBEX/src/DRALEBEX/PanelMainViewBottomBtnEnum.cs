namespace DRALEBEX
{
	/// <summary>
	/// The button slots of the bottom menu bar (PanelMainSceneBottomBtnsView).
	/// </summary>
	public enum PanelMainViewBottomBtnEnum
	{
		ButtomBtn_Store = 0,
		ButtomBtn_Hero = 1,
		ButtomBtn_Rune = 2,
		ButtomBtn_Backpack = 3,
		ButtomBtn_Achievement = 4,
		ButtomBtn_Mail = 5,
		ButtomBtn_Friend = 6,
	}
}
