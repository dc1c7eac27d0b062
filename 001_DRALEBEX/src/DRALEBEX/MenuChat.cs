using UnityEngine;
using UnityEngine.EventSystems;

namespace DRALEBEX
{
	/// <summary>
	/// The chat menu panel: the main screen's chat bar, which opens the main chat on the world
	/// channel; PhizInfo places an emoticon inside a chat line.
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

		public override void InitEvent()
		{
			UGUIClickHandler.Get(m_go).onPointerClick += OnClickChat;
		}

		private bool OnClickChat(GameObject obj, PointerEventData data)
		{
			PanelEvents.notifier.DispatchCmdInt(PanelEvents.PANEL_OPEN_MAIN_CHAT, (int)ColorConfigExt.CHANNEL_TYPE.ALL);
			return true;
		}
	}
}
