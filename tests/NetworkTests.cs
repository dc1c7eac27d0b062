// The zone and match connections: the client's own NetworkManager, BridgeZone and NetworkManagerMatch against the stand-in game server, started in-process on loopback.
using System;
using System.Diagnostics;
using ProtoBuf;
using UnityEngine;
using DRALEBEX;
using proto;
using Xunit;

// The engine stand-in, the game's singletons and its static tables are one per process: this runs in the collection of
// the other tests that use them (UiFrameworkTests, TableTests), one at a time.
[Collection("Tables")]
public class NetworkTests : IDisposable
{
	readonly GameServer.Server mServer;

	public NetworkTests()
	{
		// Ports 0: the system picks free ones; the server stops when the test is disposed.
		mServer = new GameServer.Server(GameServer.Settings.Read(new string[] { "--http", "0", "--zone", "0", "--match", "0", "--frame-ms", "66" }));
		mServer.Start();
		if (GameLogic.Instance == null)
			new GameObject("GameLogic").AddComponent<GameLogic>();
		DataManager.Instance.GlobalData.CurServer = new ServerInfo("Zone", "127.0.0.1", mServer.ZonePort);
	}

	public void Dispose()
	{
		NetworkManagerMatch.Instance.Dispose();
		NetworkManager.Instance.Dispose(false);
		mServer.Dispose();
	}

	static bool StepUntil(Func<bool> done, double seconds = 5.0)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!done() && clock.Elapsed.TotalSeconds < seconds)
		{
			EngineLoop.Step();
			System.Threading.Thread.Sleep(5);
		}
		return done();
	}

	static T Await<T>(uint cmd) where T : class, IExtensible
	{
		T got = null;
		Action<IExtensible> fn = delegate (IExtensible rsp) { got = rsp as T; };
		BridgeZone.Instance.Regist(cmd, fn);
		StepUntil(() => got != null);
		BridgeZone.Instance.Remove(cmd, fn);
		return got;
	}

	static void Connect()
	{
		bool connected = false;
		E_NetMsg.sPipe.Regist("CONNECTED_ZONE", delegate (ref PipeMsg msg) { connected = true; });
		NetworkManager.Instance.LoginServer();
		Assert.True(StepUntil(() => connected));
	}

	static LoginRsp TouristLogin()
	{
		AccountCreateTouristAccountReq create = new AccountCreateTouristAccountReq();
		create.device_id = "network-test-" + Guid.NewGuid().ToString("N");
		NetworkManager.Instance.SendCmd(0x000F0002, create);
		AccountCreateTouristAccountRsp account = Await<AccountCreateTouristAccountRsp>(0x000F0003);
		Assert.NotNull(account);
		Assert.NotEqual(0UL, account.uid);

		LoginReq login = new LoginReq();
		login.account_id = account.account;
		login.account_type = (uint)EAccountType.AT_TOURIST;
		NetworkManager.Instance.SendCmd(131072u, login);
		return Await<LoginRsp>(131073u);
	}

	[Fact]
	public void TouristLoginGetsUidAndRole()
	{
		Connect();
		LoginRsp rsp = TouristLogin();
		Assert.NotNull(rsp);
		Assert.Equal(0, rsp.ret.ret);
		Assert.NotNull(rsp.role_info);
	}

	[Fact]
	public void MatchRequestLeadsToMatchConnection()
	{
		Connect();
		Assert.NotNull(TouristLogin());

		NetworkManager.Instance.SendCmd(131328u, new GameMatchReq());
		ClientGameFindMatchNotify notify = Await<ClientGameFindMatchNotify>(12288u);
		Assert.NotNull(notify);
		Assert.True(notify.port > 0);
		Assert.True(notify.frame_ms > 0);

		// The match server speaks first (heartbeat 1000): its first frame marks the link as up. The client's heartbeat
		// names its seat, and the server answers with the match's prepare list (11020).
		bool matchUp = false;
		bool heartBeat = false;
		bool prepare = false;
		E_NetMsg.sPipe.Regist("CONNECTED_MATCH", delegate (ref PipeMsg msg) { matchUp = true; });
		BridgeMatch.Instance.Regist((ushort)1000, (Action<IExtensible>)delegate (IExtensible rsp) { heartBeat = rsp is GameHeartBeat; });
		BridgeMatch.Instance.Regist((ushort)11020, (Action<IExtensible>)delegate (IExtensible rsp) { prepare = rsp is GamePrepareNotify; });
		VMConfig.BattleServer = new ServerInfo("BattleServer", notify.ip, (int)notify.port);
		NetworkManagerMatch.Instance.LoginServer();
		Assert.True(StepUntil(() => matchUp && heartBeat && prepare));
	}
}
