// The zone and match connections: the client's own NetworkManager, BridgeZone and NetworkManagerMatch against the stand-in game server, started in-process on loopback.
using System;
using ProtoBuf;
using UnityEngine;
using DRALEBEX;
using proto;
using Xunit;

// The engine stand-in, the game's singletons and its static tables are one per process: this runs in the collection of
// the other tests that use them (UiFrameworkTests, TableTests), one at a time.
[Collection("Tables")]
public class NetworkTests : ZoneTestBase
{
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
		BridgeMatch.Instance.Regist(1000, delegate (IExtensible rsp) { heartBeat = rsp is GameHeartBeat; });
		BridgeMatch.Instance.Regist(11020, delegate (IExtensible rsp) { prepare = rsp is GamePrepareNotify; });
		VMConfig.BattleServer = new ServerInfo("BattleServer", notify.ip, (int)notify.port);
		NetworkManagerMatch.Instance.LoginServer();
		Assert.True(StepUntil(() => matchUp && heartBeat && prepare));
	}

	[Fact]
	public void KernelStreamHandlerGetsEachBufferedMessage()
	{
		// Two stream messages arrive before the kernel's tick: its handler gets each of them, in order.
		var got = new System.Collections.Generic.List<byte>();
		Action<StreamTool> fn = delegate (StreamTool st) { st.Position = 0; got.Add(st.In.ReadByte()); };
		BridgeMatch bridge = BridgeMatch.Instance;
		bridge.RegistKernal(60001, fn);
		bridge.Invoke(60001, new StreamTool(new byte[] { 1 }));
		bridge.Invoke(60001, new StreamTool(new byte[] { 2 }));
		bridge.UpdateKernalCache(0);
		bridge.RemoveKernal(60001, fn);
		Assert.Equal(new byte[] { 1, 2 }, got);
	}
}
