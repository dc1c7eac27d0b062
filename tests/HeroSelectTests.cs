// Hero select on the match connection: the client's own NetworkManagerMatch, its decoder and BridgeMatch against the stand-in
// game server, started in-process on loopback.
using System;
using System.Diagnostics;
using ProtoBuf;
using UnityEngine;
using DRALEBEX;
using proto;
using Xunit;

// One engine stand-in and one set of the game's singletons per process: with the other tests that use them, one at a time.
[Collection("Tables")]
public class HeroSelectTests : IDisposable
{
	readonly GameServer.Server mServer;

	public HeroSelectTests()
	{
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

	// The pick (1025) comes back as the select view reads it: the hero from the body, the picker's seat from the head.
	[Fact]
	public void PickComesBackWithHeroAndPickersSeat()
	{
		bool connected = false;
		E_NetMsg.sPipe.Regist("CONNECTED_ZONE", delegate (ref PipeMsg msg) { connected = true; });
		NetworkManager.Instance.LoginServer();
		Assert.True(StepUntil(() => connected));
		AccountCreateTouristAccountReq create = new AccountCreateTouristAccountReq();
		create.device_id = "hero-select-test-" + Guid.NewGuid().ToString("N");
		NetworkManager.Instance.SendCmd(0x000F0002, create);
		AccountCreateTouristAccountRsp account = Await<AccountCreateTouristAccountRsp>(0x000F0003);
		LoginReq login = new LoginReq();
		login.account_id = account.account;
		login.account_type = (uint)EAccountType.AT_TOURIST;
		NetworkManager.Instance.SendCmd(131072u, login);
		Assert.NotNull(Await<LoginRsp>(131073u));
		NetworkManager.Instance.SendCmd(131328u, new GameMatchReq());
		ClientGameFindMatchNotify notify = Await<ClientGameFindMatchNotify>(12288u);
		PbFullGameRole me = notify.full_game_role_list.Find(r => r.match_role.uid == account.uid);

		bool matchUp = false;
		E_NetMsg.sPipe.Regist("CONNECTED_MATCH", delegate (ref PipeMsg msg) { matchUp = true; });
		VMConfig.BattleServer = new ServerInfo("BattleServer", notify.ip, (int)notify.port);
		NetworkManagerMatch.Instance.LoginServer();
		Assert.True(StepUntil(() => matchUp));

		GameSelectHero echo = null;
		uint sid = 0;
		BridgeMatch.Instance.Regist((ushort)1025, (Action<IExtensible>)delegate (IExtensible rsp)
		{
			echo = rsp as GameSelectHero;
			sid = (uint)NetworkManagerMatch.Instance.GetDecoder().GetHead().sid;
		});
		GameSelectHero pick = new GameSelectHero();
		pick.hero_id = 1001;
		NetworkManagerMatch.Instance.SendCmd((ushort)1025, pick);
		Assert.True(StepUntil(() => echo != null));
		Assert.Equal(1001u, echo.hero_id);
		Assert.Equal(me.match_role.sid, sid);
	}
}
