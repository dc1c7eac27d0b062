// World chat from the main screen: the client's own ChatLogic, MenuChat, PanelMainChat and ChatModel against the stand-in game server, started in-process on loopback.
using System;
using System.Diagnostics;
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
public class ChatTests : IDisposable
{
	readonly GameServer.Server mServer;

	public ChatTests()
	{
		mServer = new GameServer.Server(GameServer.Settings.Read(new string[] { "--http", "0", "--zone", "0", "--match", "0" }));
		mServer.Start();
		if (GameLogic.Instance == null)
			new GameObject("GameLogic").AddComponent<GameLogic>();
		DataManager.Instance.GlobalData.CurServer = new ServerInfo("Zone", "127.0.0.1", mServer.ZonePort);
	}

	public void Dispose()
	{
		NetworkManager.Instance.Dispose(false);
		mServer.Dispose();
	}

	static bool StepUntil(Func<bool> done)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!done() && clock.Elapsed.TotalSeconds < 5.0)
		{
			EngineLoop.Step();
			System.Threading.Thread.Sleep(5);
		}
		return done();
	}

	static void Click(GameObject go)
	{
		ExecuteEvents.ExecuteHierarchy(go, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
	}

	[Fact]
	public void ChatBarOpensMainChatAndATypedLineComesBackIntoIt()
	{
		// What GameLogic sets up before any screen opens: the canvases, then the language and its texts.
		UIPanelManager.Init();
		MultiLansMgr.Ins.Init();
		X_TextLoader.InitTextConfig();
		// The chat list cuts a line at the length the constant table gives (82), as the shipped X_ConstantValue sheet has it.
		TBL.X_ConstantValue.Data.Values maxChars = new TBL.X_ConstantValue.Data.Values();
		maxChars.id = 82;
		maxChars.val = "100";
		TBL.X_ConstantValue.Data.map[82] = maxChars;
		ChatLogic chat = new ChatLogic();
		try
		{
			// A signed-in player: the zone relays chat only from an account.
			bool connected = false;
			E_NetMsg.sPipe.Regist("CONNECTED_ZONE", delegate (ref PipeMsg msg) { connected = true; });
			NetworkManager.Instance.LoginServer();
			Assert.True(StepUntil(() => connected));
			AccountCreateTouristAccountReq create = new AccountCreateTouristAccountReq();
			create.device_id = "chat-test-" + Guid.NewGuid().ToString("N");
			AccountCreateTouristAccountRsp account = null;
			Action<IExtensible> onAccount = delegate (IExtensible rsp) { account = rsp as AccountCreateTouristAccountRsp; };
			BridgeZone.Instance.Regist(0x000F0003, onAccount);
			NetworkManager.Instance.SendCmd(0x000F0002, create);
			Assert.True(StepUntil(() => account != null));
			BridgeZone.Instance.Remove(0x000F0003, onAccount);
			LoginReq login = new LoginReq();
			login.account_id = account.account;
			login.account_type = (uint)EAccountType.AT_TOURIST;
			NetworkManager.Instance.SendCmd(131072u, login);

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
