// Cards in hero select: the role's cards as the client's own DataPlayerInfo reads them from the login answer of the
// stand-in game server, started in-process on loopback.
using System;
using System.Diagnostics;
using ProtoBuf;
using UnityEngine;
using DRALEBEX;
using proto;
using Xunit;

// One engine stand-in and one set of the game's singletons per process: with the other tests that use them, one at a time.
[Collection("Tables")]
public class CardSelectTests : IDisposable
{
	readonly GameServer.Server mServer;
	readonly bool mNetworkMode = VMConfig.NetworkMode;

	public CardSelectTests()
	{
		mServer = new GameServer.Server(GameServer.Settings.Read(new string[] { "--http", "0", "--zone", "0", "--match", "0" }));
		mServer.Start();
		if (GameLogic.Instance == null)
			new GameObject("GameLogic").AddComponent<GameLogic>();
		DataManager.Instance.GlobalData.CurServer = new ServerInfo("Zone", "127.0.0.1", mServer.ZonePort);
	}

	public void Dispose()
	{
		VMConfig.NetworkMode = mNetworkMode;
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

	static T Await<T>(uint cmd) where T : class, IExtensible
	{
		T got = null;
		Action<IExtensible> fn = delegate (IExtensible rsp) { got = rsp as T; };
		BridgeZone.Instance.Regist(cmd, fn);
		StepUntil(() => got != null);
		BridgeZone.Instance.Remove(cmd, fn);
		return got;
	}

	// A new role's first hero comes with the cards the shipped card table gives it, so the select view offers them as
	// usable (online, only a card the role got counts).
	[Fact]
	public void FirstHerosCardsAreUsableAfterLogin()
	{
		bool connected = false;
		E_NetMsg.sPipe.Regist("CONNECTED_ZONE", delegate (ref PipeMsg msg) { connected = true; });
		NetworkManager.Instance.LoginServer();
		Assert.True(StepUntil(() => connected));
		AccountCreateTouristAccountReq create = new AccountCreateTouristAccountReq();
		create.device_id = "card-select-test-" + Guid.NewGuid().ToString("N");
		NetworkManager.Instance.SendCmd(0x000F0002, create);
		AccountCreateTouristAccountRsp account = Await<AccountCreateTouristAccountRsp>(0x000F0003);
		LoginReq login = new LoginReq();
		login.account_id = account.account;
		login.account_type = (uint)EAccountType.AT_TOURIST;
		NetworkManager.Instance.SendCmd(131072u, login);
		LoginRsp rsp = Await<LoginRsp>(131073u);
		Assert.NotNull(rsp);

		// As the game login keeps it.
		DataManager.Instance.PlayerInfo.RoleInfo = rsp.role_info;
		VMConfig.NetworkMode = true;
		Assert.True(DataManager.Instance.PlayerInfo.IsCardActiveOnSelectHero(1001, 200101));
		Assert.True(DataManager.Instance.PlayerInfo.IsCardActiveOnSelectHero(1001, 200102));
	}
}
