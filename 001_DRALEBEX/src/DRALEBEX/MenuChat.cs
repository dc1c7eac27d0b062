namespace DRALEBEX
{
	/// <summary>
	/// The chat menu panel; PhizInfo places an emoticon inside a chat line.
	/// </summary>
	public class MenuChat : BasePanel
	{
		public class PhizInfo
		{
			public float posX;
			public float posY;
			public string id;
		}

		public MenuChat() : base()
		{
			this.SetPanelPrefabPath(UIPanelPrefabPathConfig.MENU_CHAT);
		}
	}
}
