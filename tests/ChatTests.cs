// World chat from the main screen: the client's own ChatLogic, MenuChat, PanelMainChat and ChatModel against the stand-in game server, started in-process on loopback.
using System;
using ProtoBuf;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DRALEBEX;
using proto;
using Xunit;

// The engine stand-in, the game's singletons and its static tables are one per process: this runs in the collection of
// the other tests that use them, one at a time.
[Collection("Tables")]
public class ChatTests : ZoneTestBase
{
	[Fact]
	public void ChatBarOpensMainChatAndATypedLineComesBackIntoIt()
	{
		// The chat list cuts a line at the length the constant table gives (82), as the shipped X_ConstantValue sheet has it.
		TBL.X_ConstantValue.Data.Values maxChars = new TBL.X_ConstantValue.Data.Values();
		maxChars.id = 82;
		maxChars.val = "100";
		TBL.X_ConstantValue.Data.map[82] = maxChars;
		ChatLogic chat = new ChatLogic();
		try
		{
			// A signed-in player: the zone relays chat only from an account.
			Connect();
			TouristLogin();

			// The bottom buttons' OnShow asks for the chat bar; its click opens the main chat.
			PanelEvents.notifier.DispatchCmd(PanelEvents.PANEL_SHOW_MENU_CHAT);
			Click(UIPanelManager.GetPanel(UI_PANEL_NAME.MENU_CHAT).GetGameObject());
			PanelMainChat view = UIPanelManager.GetPanel(UI_PANEL_NAME.PANEL_MAIN_CHAT) as PanelMainChat;
			Assert.NotNull(view);
			Assert.True(view.IsOpen());

			string line = "Hello world";
			view.GetChildUIScript<InputField>("InputField").text = line;
			Click(view.FindChildObj("BtnSend"));
			Assert.True(StepUntil(() => Array.Exists(view.FindChildObj("MsgScrollRect").GetComponentsInChildren<Text>(), t => t.text == line)));
			Assert.Equal(string.Empty, view.GetChildUIScript<InputField>("InputField").text);

			// A line past the limit comes back whole, cut into two lines at the limit.
			string longLine = "The quick brown fox jumps over the lazy dog and runs on. The quick brown fox jumps over the lazy dog and runs on.";
			string shown = longLine.Substring(0, 100) + "\n" + longLine.Substring(100).Trim();
			view.GetChildUIScript<InputField>("InputField").text = longLine;
			Click(view.FindChildObj("BtnSend"));
			Assert.True(StepUntil(() => Array.Exists(view.FindChildObj("MsgScrollRect").GetComponentsInChildren<Text>(), t => t.text == shown)));
		}
		finally
		{
			TBL.X_ConstantValue.Data.map.Remove(82);
			chat.Dispose();
			UIPanelManager.HidePanelByName(UI_PANEL_NAME.PANEL_MAIN_CHAT);
			UIPanelManager.HidePanelByName(UI_PANEL_NAME.MENU_CHAT);
		}
	}
}
