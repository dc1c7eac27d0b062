// Jobs of the main screen, played in the host as the player types them, after one tourist login against the game server
// stand-in (started in-process on loopback): the backpack and the battle pass.
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

public class MainScreenTests : IClassFixture<MainScreenTests.LoggedIn>
{
	// The server, and a host whose player is on the main screen; each test leaves it there again.
	public class LoggedIn : IDisposable
	{
		readonly GameServer.Server mServer;
		readonly string mPersistent = Path.Combine(Path.GetTempPath(), "main-test-" + Guid.NewGuid().ToString("N"));
		internal readonly StartTests.HostProcess Host;

		public LoggedIn()
		{
			mServer = new GameServer.Server(GameServer.Settings.Read(new string[] { "--http", "0", "--zone", "0", "--match", "0", "--replay", "0" }));
			mServer.Start();
			Host = new StartTests.HostProcess(StartTests.GameRoot(), mPersistent, "http://127.0.0.1:" + mServer.HttpPort + "/");
			StartTests.LogInToMain(Host, mPersistent);
		}

		public void Dispose()
		{
			Host.Dispose();
			mServer.Dispose();
			try { Directory.Delete(mPersistent, true); } catch (IOException) { }
			File.Delete(mPersistent + ".permission");
		}
	}

	readonly StartTests.HostProcess mHost;

	public MainScreenTests(LoggedIn loggedIn)
	{
		mHost = loggedIn.Host;
	}

	// What the host's screen shows at the object whose path ends with that tail.
	string Shown(string tail)
	{
		KeyValuePair<string, string> line = StartTests.Lines(mHost.Dump()).Find(l => l.Key.EndsWith("/" + tail, StringComparison.Ordinal));
		return line.Value;
	}

	// Waits for what the object at that tail shows to become that.
	bool WaitShown(string tail, string shown)
	{
		for (int i = 0; i < 40; i++)
		{
			if (Shown(tail) == shown)
				return true;
		}
		return false;
	}

	void Back()
	{
		mHost.Send("click UIRoot/Canvas/PanelTopView/Top/BtnBack");
		Assert.True(mHost.WaitFor("PanelMainView/Modes/BattleCard", 30) != null, "not back on the main screen:\n" + mHost.Output);
	}

	// A row of the backpack other than the first is selected by its click (its own click handler, which the view adds
	// to each row), without batch use (no X_BatchUse row lists it), and the item it shows is the one used.
	[Fact]
	public void BackpacksSecondItemSelectedByItsClickIsUsed()
	{
		mHost.Send("click UIRoot/Canvas/PanelMainSceneBottomBtnsView/Items/BtnArticle");
		string row = mHost.WaitFor("PanelBackpackView/ViewZone/Container/Item2", 30);
		Assert.True(row != null, "no backpack:\n" + mHost.Output);
		string count = Shown("Container/Item2/Count");
		Assert.NotEqual(count, Shown("Container/Item/Count"));

		mHost.Send("click " + row);
		Assert.True(WaitShown("ItemDetailInfo/Content/Count", count.Replace("text=\"", "text=\"x ")), "the second row is not selected:\n" + mHost.Output);
		Assert.True(Shown("BtnsUse/BtnUseMultiple") == null, "batch use offered for an item the batch table does not list:\n" + mHost.Output);
		mHost.Send("click UIRoot/Canvas/PanelBackpackView/ItemDetailInfo/Content/BtnsUse/BtnUseSingle");
		int left = int.Parse(count.Split('"')[1]) - 1;
		Assert.True(WaitShown("Container/Item2/Count", "text=\"" + left + "\""), "the selected item is not used:\n" + mHost.Output);
		Back();
	}

	// A level's free reward claimed from the pass view: the claimed cell shows it received, and the view, opened again,
	// shows whole (its top bar too): the refreshes of a cell in that state, which reads its images by position, run
	// through. Its Challenges tab lists the season's challenges, with their progress.
	[Fact]
	public void BattlePassClaimRefreshCompletes()
	{
		mHost.Send("click UIRoot/Canvas/PanelMainView/Modes/BattleCard");
		string receive = mHost.WaitFor("BattleCardHomePageView1/BattleCardHomeItem1(Clone)/m_ObjReceive1", 30);
		Assert.True(receive != null, "no claimable reward:\n" + mHost.Output);

		mHost.Send("click " + receive);
		Assert.True(mHost.WaitFor("BattleCardHomePageView1/BattleCardHomeItem1(Clone)/m_ObjHas1", 30) != null, "the reward is not shown received:\n" + mHost.Output);
		Back();
		mHost.Send("click UIRoot/Canvas/PanelMainView/Modes/BattleCard");
		Assert.True(mHost.WaitFor("BattleCardHomeItem1(Clone)/m_ObjHas1", 30) != null, "the pass view does not open again:\n" + mHost.Output);
		Assert.True(mHost.WaitFor("PanelTopView/Top/BtnBack", 5) != null, "the pass view opens again without its top bar:\n" + mHost.Output);

		Assert.Equal("text=\"Challenges\"", Shown("TabList/Item(Clone)/TxtName2"));
		mHost.Send("click UIRoot/Canvas/PanelBattleCard/ContentRoot/UpRoot/TabList/Item(Clone)");
		Assert.True(WaitShown("BattleCardHomePageView1/ChallengesPageView1/mTitle_tex", "text=\"Chapter 1\""), "no challenges:\n" + mHost.Output);
		List<string> rows = StartTests.Lines(mHost.Dump()).FindAll(l => l.Key.Contains("/BattleCardHomePageView1/ChallengesPageView1/")).ConvertAll(l => l.Value);
		Assert.Contains("text=\"<color=#FFFFFF>Play 5 battles.</color>\"", rows);
		Assert.Contains("text=\"0/5\"", rows);
		Back();
	}
}
