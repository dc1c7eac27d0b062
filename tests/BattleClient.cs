// What the battle tests share: the stand-in game server in-process (ZoneTestBase) and the client brought to its main
// screen once through its own screens, as the README's start path goes (the storage prompt, the tourist login, the match
// zone, the role's name), the host's scene table holding the scenes the client loads. Each test goes from the main
// screen into a match, its battle load up to the frame driver's check, and behind the check with BehindTheCheck. The
// client is the process's one, started here from the beginning: the battle tests run in a process of their own.
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using DRALEBEX;
using Xunit;

public class BattleClient : ZoneTestBase
{
	public const string Main = "UIRoot/Canvas/PanelMainView";
	const string Prompt = "UIRoot/TopCanvas/PanelTipsWithBtn/Image/Btns/BtnOK";
	const string Tourist = "UIRoot/Canvas/PanelAccountView/Btns/ButtonTourists";
	const string Zone = "UIRoot/Canvas/PanelSelectMatchServerView/Bg/BtnOK";
	const string Name = "UIRoot/Canvas/PanelCreateRoleView/NameFiled/InputFieldName";
	const string Waiting = "UIRoot/Canvas/PanelWaitingView";

	// The replay port as the client's replay connection names it.
	public const int ReplayPort = 19004;

	public BattleClient() : base(ReplayPort)
	{
		Host.Scenes.RegisterAll();
		LinkSdk.Install();
		// As the init scene's GameLogic and its SDK answer receiver live through scene loads.
		Object.DontDestroyOnLoad(GameLogic.Instance.gameObject);
		if (GameObject.Find("MgrLoginCallbackBehaviour") == null)
			new GameObject("MgrLoginCallbackBehaviour").AddComponent<MgrLoginCallbackBehaviour>();
		// The setting that points the client's server list at this machine (what DRALEBEX_SERVER_URL gives the host).
		string url = "http://127.0.0.1:" + mServer.HttpPort + "/";
		ChannelConfig.currentClientChannel = new AppChannel("ThisMachine", "LiveServerConfig.xml", "live", url, url, url);

		Assert.True(StepUntil(() =>
		{
			if (Shown(Prompt))
				Click(Prompt);
			else if (Shown(Tourist))
				Click(Tourist);
			else if (Shown(Zone))
				Click(Zone);
			else if (Shown(Name))
			{
				EngineLoop.RunCommand("type " + Name + " Tester1");
				Click("UIRoot/Canvas/PanelCreateRoleView/Bg/BtnOK");
			}
			return Shown(Main);
		}, 120), "no main screen: " + Screen());
	}

	// The scene and the panels showing, for a failure's message.
	public static string Screen()
	{
		System.Collections.Generic.List<string> shown = new System.Collections.Generic.List<string>();
		foreach (GameObject go in EngineLoop.AllGameObjects())
		{
			string path = EngineLoop.PathOf(go);
			if (go.activeInHierarchy && path.Split('/').Length == 3 && path.StartsWith("UIRoot/"))
				shown.Add(path);
			if (go.activeInHierarchy && path == "UIRoot/TopCanvas/PanelTipsWithBtn/Image/1/Text")
				shown.Add("\"" + go.GetComponent<UnityEngine.UI.Text>().text + "\"");
		}
		return EngineLoop.ActiveScene + ": " + string.Join(", ", shown);
	}

	// Active, as `dump` lists it, with no waiting spinner over the screen.
	public static bool Shown(string path)
	{
		GameObject go = EngineLoop.FindByPath(path);
		return go != null && go.activeInHierarchy && (path == Waiting || !Shown(Waiting));
	}

	// As a player taps: once the object shows and the screen has settled.
	public static void Click(string path)
	{
		Assert.True(StepUntil(() => Shown(path), 60), "no " + path);
		Frames(300);
		EngineLoop.RunCommand("click " + path);
		StepUntil(() => !Shown(path), 5);
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
		{
			EngineLoop.Step();
			System.Threading.Thread.Sleep(2);
		}
	}

	public GameServer.Server Server
	{
		get { return mServer; }
	}

	// From the main screen: the quick match (the competitive view's 1v1), the first hero of the list picked and
	// confirmed, the confirm stage, the battle load up to the frame driver's check, then behind it.
	public void EnterBattle()
	{
		Click("UIRoot/Canvas/PanelMainView/Modes/RandomFight");
		Click("UIRoot/Canvas/PanelCompetitiveView/DivitionData/BtnStart1V1");
		Click("UIRoot/Canvas/PanelSelectHeroView/HeroList/HeroList/Container/Item");
		using (BehindTheCheck check = new BehindTheCheck())
		{
			Click("UIRoot/Canvas/PanelSelectHeroView/Start");
			Assert.True(StepUntil(() => check.Refused, 60), "the battle load did not reach the frame driver's check");
			check.Begin();
		}
	}

	// Out of a battle its end has decided: the end notice's result screen, the settlement (the personal result, then
	// the team result), and back to the main screen.
	public void LeaveBattle()
	{
		Assert.True(StepUntil(() => Shown("UIRoot/Canvas/PanelBattleResultView"), 60), "no result screen");
		Click("UIRoot/Canvas2/PanelPersonalResultView/BtnNext");
		string back = "UIRoot/Canvas2/PanelTeamResultView/{0}/BackBtn";
		Assert.True(StepUntil(() => Shown(string.Format(back, "BtnWinOrLosePanel")) || Shown(string.Format(back, "BtnDarwPanel")), 30), "no team result");
		Click(string.Format(back, Shown(string.Format(back, "BtnDarwPanel")) ? "BtnDarwPanel" : "BtnWinOrLosePanel"));
		Assert.True(StepUntil(() => Shown(Main), 30), "not back on the main screen");
	}
}
