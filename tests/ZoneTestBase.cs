// What the tests that drive the client's own connections share: the stand-in game server started in-process on loopback,
// the engine stand-in's frames stepped until a condition holds, and a tourist login through the client's NetworkManager.
using System;
using System.Diagnostics;
using System.IO;
using ProtoBuf;
using UnityEngine;
using UnityEngine.EventSystems;
using DRALEBEX;
using proto;
using Xunit;

public abstract class ZoneTestBase : IDisposable
{
	protected readonly GameServer.Server mServer;
	protected AccountCreateTouristAccountRsp mAccount;

	// What GameLogic sets up at the client's start before any screen opens: the canvases, the language and its texts,
	// and the settings table that its game login reads (SystemSetLogic).
	protected ZoneTestBase() : this(0)
	{
		UIPanelManager.Init();
		MultiLansMgr.Ins.Init();
		X_TextLoader.InitTextConfig();
		if (TBL.X_Settings.Data.list.Count == 0)
			LoadSettingsTable();
	}

	// Ports 0: the system picks free ones (the replay port too, unless given: the client's replay connects to 19004);
	// the server stops when the test is disposed.
	protected ZoneTestBase(int replayPort)
	{
		mServer = new GameServer.Server(GameServer.Settings.Read(new string[] { "--http", "0", "--zone", "0", "--match", "0", "--replay", replayPort.ToString(), "--frame-ms", "66" }));
		mServer.Start();
		if (GameLogic.Instance == null)
			new GameObject("GameLogic").AddComponent<GameLogic>();
		DataManager.Instance.GlobalData.CurServer = new ServerInfo("Zone", "127.0.0.1", mServer.ZonePort);
	}

	// The shipped settings table, unpacked as the client unpacks it.
	protected static void LoadSettingsTable()
	{
		LoadShippedTable(new TBL.X_Settings.Loader(), "X_Settings.bytes");
	}

	// A shipped table, unpacked from the streaming packs as the client unpacks them and read by its own loader.
	protected static void LoadShippedTable(ReaL.ILoader table, string fileName)
	{
		string unpacked = Path.Combine(Path.GetTempPath(), "tables-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(unpacked);
		for (int i = 1; File.Exists(DirTool.StreamingPath + "/" + i + ".bytes"); i++)
			MergeLogic.Record.Unpack(File.ReadAllBytes(DirTool.StreamingPath + "/" + i + ".bytes"), unpacked);
		table.Init();
		table.ReadFile(new MemoryStream(Encryption.DecodeFile(unpacked + "/" + fileName)), string.Empty);
		Directory.Delete(unpacked, true);
	}

	public virtual void Dispose()
	{
		NetworkManagerMatch.Instance.Dispose();
		NetworkManager.Instance.Dispose(false);
		mServer.Dispose();
	}

	public static bool StepUntil(Func<bool> done, double seconds = 10.0)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!done() && clock.Elapsed.TotalSeconds < seconds)
		{
			EngineLoop.Step();
			System.Threading.Thread.Sleep(5);
		}
		return done();
	}

	protected static T Await<T>(uint cmd) where T : class, IExtensible
	{
		T got = null;
		Action<IExtensible> fn = delegate (IExtensible rsp) { got = rsp as T; };
		BridgeZone.Instance.Regist(cmd, fn);
		StepUntil(() => got != null);
		BridgeZone.Instance.Remove(cmd, fn);
		return got;
	}

	protected static void Connect()
	{
		bool connected = false;
		E_NetMsg.sPipe.Regist("CONNECTED_ZONE", delegate (ref PipeMsg msg) { connected = true; });
		NetworkManager.Instance.LoginServer();
		Assert.True(StepUntil(() => connected));
	}

	// A tap on a shown object, as the engine's event system hands it on.
	protected static void Click(GameObject go)
	{
		ExecuteEvents.ExecuteHierarchy(go, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
	}

	// A match asked for (GameMatchReq) and the client's match link made to the server its notice names: the player's seat.
	protected PbFullGameRole JoinMatch()
	{
		NetworkManager.Instance.SendCmd(131328u, new GameMatchReq());
		ClientGameFindMatchNotify notify = Await<ClientGameFindMatchNotify>(12288u);
		bool matchUp = false;
		E_NetMsg.sPipe.Regist("CONNECTED_MATCH", delegate (ref PipeMsg msg) { matchUp = true; });
		VMConfig.BattleServer = new ServerInfo("BattleServer", notify.ip, (int)notify.port);
		NetworkManagerMatch.Instance.LoginServer();
		Assert.True(StepUntil(() => matchUp));
		return notify.full_game_role_list.Find(r => r.match_role.uid == mAccount.uid);
	}

	// A new tourist account (kept in mAccount), then the game login with it.
	protected LoginRsp TouristLogin()
	{
		AccountCreateTouristAccountReq create = new AccountCreateTouristAccountReq();
		create.device_id = GetType().Name + "-" + Guid.NewGuid().ToString("N");
		NetworkManager.Instance.SendCmd(0x000F0002, create);
		mAccount = Await<AccountCreateTouristAccountRsp>(0x000F0003);
		Assert.NotNull(mAccount);
		Assert.NotEqual(0UL, mAccount.uid);

		LoginReq login = new LoginReq();
		login.account_id = mAccount.account;
		login.account_type = (uint)EAccountType.AT_TOURIST;
		NetworkManager.Instance.SendCmd(131072u, login);
		return Await<LoginRsp>(131073u);
	}
}
