// The start: the host's scene table on the shipped data runs GameLogic from Awake through unpack, version check and
// table load to the login screen, and a typed tourist login reaches the main screen against the game server stand-in.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

public class StartTests : IDisposable
{
	readonly GameServer.Server mServer;
	readonly string mPersistent;

	public StartTests()
	{
		// Ports 0: the system picks free ones; the server stops when the test is disposed.
		mServer = new GameServer.Server(GameServer.Settings.Read(new string[] { "--http", "0", "--zone", "0", "--match", "0", "--replay", "0" }));
		mServer.Start();
		// A fresh install: nothing unpacked yet.
		mPersistent = Path.Combine(Path.GetTempPath(), "start-test-" + Guid.NewGuid().ToString("N"));
	}

	public void Dispose()
	{
		mServer.Dispose();
		try { Directory.Delete(mPersistent, true); } catch (IOException) { }
		File.Delete(mPersistent + ".permission");
	}

	// The game's folder: the nearest one up from the test that holds Assets/StreamingAssets.
	internal static string GameRoot()
	{
		for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
		{
			if (Directory.Exists(Path.Combine(d.FullName, "Assets", "StreamingAssets")))
				return d.FullName;
		}
		throw new DirectoryNotFoundException("no Assets/StreamingAssets above " + AppContext.BaseDirectory);
	}

	// The paths of a `dump`: each line's name under its parents, two spaces a level.
	internal static List<string> Paths(string dump)
	{
		return Lines(dump).ConvertAll(line => line.Key);
	}

	// Each line of a `dump`: its path and what it shows (its text or control value).
	internal static List<KeyValuePair<string, string>> Lines(string dump)
	{
		List<KeyValuePair<string, string>> paths = new List<KeyValuePair<string, string>>();
		List<string> stack = new List<string>();
		foreach (string line in dump.Split('\n'))
		{
			string trimmed = line.TrimStart(' ');
			if (trimmed.Length == 0)
				continue;
			int depth = (line.Length - trimmed.Length) / 2;
			string name = trimmed;
			string shown = "";
			int space = name.IndexOf(' ');
			if (space > 0)
			{
				shown = name.Substring(space + 1);
				name = name.Substring(0, space);
			}
			if (depth > stack.Count)
				continue;
			stack.RemoveRange(depth, stack.Count - depth);
			stack.Add(name);
			paths.Add(new KeyValuePair<string, string>(string.Join("/", stack), shown));
		}
		return paths;
	}

	internal class HostProcess : IDisposable
	{
		readonly Process mProcess;
		readonly StringBuilder mOut = new StringBuilder();

		public HostProcess(string root, string persistent, string serverUrl)
		{
			ProcessStartInfo info = new ProcessStartInfo("dotnet");
			info.ArgumentList.Add("exec");
			info.ArgumentList.Add(typeof(Host.Program).Assembly.Location);
			info.ArgumentList.Add("SplashScene");
			info.WorkingDirectory = root;
			info.RedirectStandardInput = true;
			info.RedirectStandardOutput = true;
			info.RedirectStandardError = true;
			info.UseShellExecute = false;
			info.Environment["GAME_ROOT"] = root;
			info.Environment["GAME_PERSISTENT_PATH"] = persistent;
			info.Environment["DRALEBEX_SERVER_URL"] = serverUrl;
			mProcess = new Process();
			mProcess.StartInfo = info;
			mProcess.OutputDataReceived += (s, e) => { if (e.Data != null) lock (mOut) mOut.Append(e.Data).Append('\n'); };
			mProcess.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (mOut) mOut.Append(e.Data).Append('\n'); };
			mProcess.Start();
			mProcess.BeginOutputReadLine();
			mProcess.BeginErrorReadLine();
		}

		public string Output { get { lock (mOut) return mOut.ToString(); } }

		public void Send(string command)
		{
			mProcess.StandardInput.WriteLine(command);
			mProcess.StandardInput.Flush();
		}

		// What the host printed in the half second after a `dump`.
		public string Dump()
		{
			int from;
			lock (mOut) from = mOut.Length;
			Send("dump");
			Thread.Sleep(500);
			lock (mOut) return mOut.ToString(from, mOut.Length - from);
		}

		// Dumps the scene every half second until an object's path ends with that tail and no waiting panel covers the
		// screen (as a player taps only once the spinner is gone); the path found.
		public string WaitFor(string tail, double seconds)
		{
			Stopwatch clock = Stopwatch.StartNew();
			while (clock.Elapsed.TotalSeconds < seconds && !mProcess.HasExited)
			{
				string dump = Dump();
				if (Paths(dump).Exists(p => p.EndsWith("/PanelWaitingView", StringComparison.Ordinal)))
					continue;
				foreach (string path in Paths(dump))
				{
					if (path == tail || path.EndsWith("/" + tail, StringComparison.Ordinal))
						return path;
				}
			}
			return null;
		}

		public void Dispose()
		{
			if (!mProcess.HasExited)
			{
				try { Send("quit"); } catch (IOException) { }
				if (!mProcess.WaitForExit(5000))
					mProcess.Kill(true);
			}
			mProcess.Dispose();
		}
	}

	HostProcess Host()
	{
		return new HostProcess(GameRoot(), mPersistent, "http://127.0.0.1:" + mServer.HttpPort + "/");
	}

	[Fact]
	public void StartsToLoginAndTouristLoginReachesMain()
	{
		using (HostProcess host = Host())
			LogInToMain(host, mPersistent);
	}

	// Waits for the object whose path ends with tail, then clicks it.
	static void Click(HostProcess host, string tail)
	{
		string path = host.WaitFor(tail, 30);
		Assert.True(path != null, "no " + tail + ":\n" + host.Output);
		host.Send("click " + path);
	}

	// Whether the server's account named Tester1 comes to hold, within 20 s.
	bool ServerSees(Func<GameServer.Account, bool> holds)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (clock.Elapsed.TotalSeconds < 20)
		{
			lock (mServer.Gate)
			{
				foreach (GameServer.Account a in mServer.Accounts.All)
				{
					if (a.Name == "Tester1" && holds(a))
						return true;
				}
			}
			Thread.Sleep(200);
		}
		return false;
	}

	// From the hero detail, the first hero's second skin is bought with the price it shows: the skin goes to its hero,
	// which wears it; back on the detail, the first skin's button puts that one on again.
	[Fact]
	public void SkinBoughtFromHeroDetailGoesToItsHeroAndIsPutOn()
	{
		using (HostProcess host = Host())
		{
			LogInToMain(host, mPersistent);
			Click(host, "PanelMainSceneBottomBtnsView/Items/BtnHero");
			Click(host, "PanelHerosView/HeroList/HeroList/Item");
			Click(host, "PanelHeroDetailView/SkinView/SkinList/Item1");
			Assert.True(host.WaitFor("SkinPriceZone/BtnBuy/BuyZone", 30) != null, "no skin price:\n" + host.Output);
			Click(host, "PanelHeroDetailView/BuyType/SkinPriceZone/BtnBuy");
			Click(host, "Panel_Buy_View/Btns/BtnLeft");
			Assert.True(ServerSees(a => a.Skins.ContainsKey(100101) && a.SkinInUse.TryGetValue(1001, out uint worn) && worn == 100101), "skin not got and worn:\n" + host.Output);

			// The show of the new skin, then back to the hero detail (a first click may only close the show's cards).
			for (int i = 0; i < 3 && host.WaitFor("PanelHeroDetailView/SkinView/SkinList/Item", 2) == null; i++)
				Click(host, "PanelTrialHeroShow/BtnBack");
			Click(host, "PanelHeroDetailView/SkinView/SkinList/Item");
			Assert.True(host.WaitFor("SkinPriceZone/BtnBuy/GetOnText", 30) != null, "no put-on button:\n" + host.Output);
			Click(host, "PanelHeroDetailView/BuyType/SkinPriceZone/BtnBuy");
			Assert.True(ServerSees(a => a.SkinInUse.TryGetValue(1001, out uint worn) && worn == 100100), "first skin not put on again:\n" + host.Output);
		}
	}

	// The main screen's store has the mystery shop's tab, under its name; the shop's first good (a gold one) is bought
	// there and the server counts it.
	[Fact]
	public void MysteryShopGoodBoughtFromTheStore()
	{
		using (HostProcess host = Host())
		{
			LogInToMain(host, mPersistent);
			Click(host, "PanelMainSceneBottomBtnsView/Items/BtnStore");
			string tab = null;
			for (int i = 0; i < 60 && tab == null; i++)
				tab = Lines(host.Dump()).Find(l => l.Key.Contains("/BtnGroups/") && l.Value == "text=\"MYSTERY SHOP\"").Key;
			Assert.True(tab != null, "no mystery shop tab:\n" + host.Output);
			host.Send("click " + tab.Substring(0, tab.LastIndexOf('/')));
			Click(host, "MysterMallView/ItemListPanel/ItemContains/Item");
			Click(host, "PanelBuyItemView/BuyItem/BtnBuyItem");
			Assert.True(ServerSees(a => a.MysteryBought.Count == 1), "mystery good not bought:\n" + host.Output);
		}
	}

	// The start on a fresh install, as the player goes through it, up to the main screen.
	internal static void LogInToMain(HostProcess host, string persistent)
	{
		// A fresh install asks for the storage permission first; the player grants it.
		string grant = host.WaitFor("PanelTipsWithBtn/Image/Btns/BtnOK", 30);
		Assert.True(grant != null, "no permission prompt:\n" + host.Output);
		host.Send("click " + grant);

		// Splash, unpack of the shipped packs, version check against the server list, table load: the account screen.
		string tourist = host.WaitFor("Btns/ButtonTourists", 60);
		Assert.True(tourist != null, "no login screen:\n" + host.Output);
		Assert.True(File.Exists(Path.Combine(persistent, "Version.txt")), "nothing unpacked:\n" + host.Output);

		// The player's tourist login: an account made by the server, the game login, the match zone the server
		// recommends, a role named by the player, the main scene.
		host.Send("click " + tourist);
		string zone = host.WaitFor("PanelSelectMatchServerView/Bg/BtnOK", 60);
		Assert.True(zone != null, "no match zone choice:\n" + host.Output);
		host.Send("click " + zone);
		string name = host.WaitFor("PanelCreateRoleView/NameFiled/InputFieldName", 30);
		Assert.True(name != null, "no role creation:\n" + host.Output);
		host.Send("type " + name + " Tester1");
		host.Send("click " + name.Replace("NameFiled/InputFieldName", "Bg/BtnOK"));
		string main = host.WaitFor("PanelMainView", 60);
		Assert.True(main != null, "no main screen:\n" + host.Output);
	}
}
