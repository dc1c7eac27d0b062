// The battle, behind the frame driver's dated check (which stays in force: see BehindTheCheck), on the client's own view
// and kernel against the stand-in game server's lockstep frames, in-process on loopback.
using System;
using System.Threading;
using UnityEngine;
using DRALEBEX;
using Xunit;

// The engine stand-in, the game's singletons and its static tables are one per process: the battle tests take the client
// from its start and leave it on its main screen, so they run in a process of their own (.ci/run runs them apart).
public class BattleTests : IClassFixture<BattleClient>
{
	const int Player = 0;
	readonly BattleClient mClient;

	public BattleTests(BattleClient client)
	{
		mClient = client;
	}

	static ViewEntity Hero(int id)
	{
		return VMCache.Instance.ViewData.GetViewEntity(id);
	}

	static Vector3 At(int id)
	{
		return Hero(id).mTransform.position;
	}

	static float Hp(int id)
	{
		return Hero(id).Model.UiInfo.CurHp;
	}

	// The player's move, through the joystick's reading (the knob's offset, as MoveJoyStick hands it to GameInput), goes
	// to the server and comes back in a frame that moves the player's hero; a robot walks by its AI tree in the same
	// frames; the first skill cast at a robot within its reach lowers that robot's HP.
	[Fact]
	public void MoveSkillAndRobotRunInTheServersFrames()
	{
		mClient.EnterBattle();
		Assert.True(BattleClient.StepUntil(() => Hero(Player) != null && Hero(Player).Model != null && Hero(3) != null && Hero(3).Model != null, 10));
		Vector3 start = At(Player);
		Vector3 robotStart = At(3);

		GameInput.LTargetX = 0f;
		GameInput.LTargetZ = 100f;
		bool moved = BattleClient.StepUntil(() => At(Player).z > start.z + 1f, 10);
		GameInput.LTargetZ = 0f;
		Assert.True(moved, "the player's hero did not move: " + At(Player));
		Assert.NotEqual(robotStart, At(3));

		float reach = TBL.X_Skill.Data.map[11].fire_radius;
		Assert.True(BattleClient.StepUntil(() => Vector3.Distance(At(Player), At(3)) < reach - 1f, 10), "no robot within reach");
		float before = Hp(3);
		Vector3 toRobot = At(3) - At(Player);
		ISkillInput skills = VMCache.Instance.CurScene.inputProxy.Container.SkillHandler;
		short angle = (short)Tr.Angle(Fix.ToFix(toRobot.x), Fix.ToFix(toRobot.z));
		skills.Down(0, angle, 100);
		skills.Up(0, angle, 100, 1);
		Assert.True(BattleClient.StepUntil(() => Hp(3) < before, 10), "the robot's HP stayed " + before);
		mClient.LeaveBattle();
	}

	// Played to the end that the random fight's own rule decides (its time, X_Mode 2): the kernel's game end reaches the
	// server, whose end notice opens the result screen and the settlement, which goes back to the main screen; the
	// role's history then lists the match.
	[Fact]
	public void EndReachesServerResultSettlementAndHistory()
	{
		mClient.EnterBattle();
		GameServer.Match match;
		lock (mClient.Server.Gate)
			match = mClient.Server.Matches[mClient.Server.Matches.Count - 1];
		mClient.LeaveBattle();
		lock (mClient.Server.Gate)
		{
			Assert.True(match.Ended);
			Assert.False(match.Roles[0].Left);
		}
		Assert.Contains(DataManager.Instance.PlayerInfo.RoleInfo.game_info.game_record_list, r => r.game_id == match.GameId);

		BattleClient.Click("UIRoot/Canvas/PanelTopView/HeroInfo");
		BattleClient.Click("UIRoot/Canvas/PanelPlayerInfoView/BtnContains/BtnHistoryBattle");
		string item = "UIRoot/Canvas/PanelPlayerInfoView/PlayerHistoryBattle/HistoryBattleView/Item";
		Assert.True(BattleClient.StepUntil(() => BattleClient.Shown(item + "/mModeText"), 10), "the history lists no match");
		Assert.Equal("Match\nQuick Match", EngineLoop.FindByPath(item + "/mModeText").GetComponent<UnityEngine.UI.Text>().text);
		BattleClient.Click("UIRoot/Canvas/PanelPlayerInfoView/CloseBtn");
	}

	// The match link reset in the middle of the battle, as a network drops it: the client's own reconnect makes the match
	// link and the battle channel again, asks for the frames that went by meanwhile and plays them, and its frame catches
	// up with the server's; the battle then goes on to its end.
	[Fact]
	public void DroppedMatchLinkIsMadeAgainAndLostFramesArePlayed()
	{
		mClient.EnterBattle();
		GameServer.Server server = mClient.Server;
		GameServer.Match match;
		lock (server.Gate)
			match = server.Matches[server.Matches.Count - 1];
		GameServer.Role role = match.Roles[Player];
		Assert.True(BattleClient.StepUntil(() => FrameInfo.CurFrame > 30, 10), "no frames before the drop");

		System.Net.Sockets.NetworkStream dropped;
		lock (server.Gate)
			dropped = role.Connection;
		dropped.Socket.Close(0);
		// The client's socket hears of it, its next frame makes the link again, and a second goes by before the frame after
		// (with the new link's answer), the battle channel shut meanwhile: the server's frames of that second are lost.
		Assert.True(SpinWait.SpinUntil(() => GameConfig.HaveSendDisconnetedMatchMsg, 10000), "the drop went unheard");
		EngineLoop.Step();
		Thread.Sleep(1000);
		Assert.Null(KernalCache.Instance.NetworkManagerUDP);

		Assert.True(BattleClient.StepUntil(() => { lock (server.Gate) return role.Connection != null && role.Connection != dropped; }, 10), "the match link was not made again");
		uint frames;
		lock (server.Gate)
			frames = match.RecordInfo().frame_count;
		Assert.True(BattleClient.StepUntil(() => FrameInfo.CurFrame >= frames, 10), "the frame stayed at " + FrameInfo.CurFrame + " of " + frames);
		mClient.LeaveBattle();
	}

	// The battle's end as the kernel reports it (its battle report's game time) with the teams' scores and each seat's
	// skills cast and damage done by then.
	static string KernelEnd()
	{
		KGameScene scene = KGameScene.Current;
		KBattleReport report = scene != null ? scene.mBattleReport : null;
		if (report == null || report.GameTime == LFixed.zero)
			return null;
		string end = "end at " + report.GameTime + ", " + scene.Model.mTeamAScore + ":" + scene.Model.mTeamBScore;
		for (int id = 0; id < VMConfig.HeroInfo.VecRecord.Count; id++)
			end += "; hero " + id + ": " + report.GetHero(id).SkillUseCount + " skills, " + report.GetHero(id).Damage + " damage";
		return end;
	}

	// Replay: the finished match's record, from the server's replay port, plays its frames (the player's skill among
	// them) through the same frame driver, behind the same check, to the same end; then the client, left on the battle
	// map, goes back to the main screen as the settlement does.
	[Fact]
	public void ReplayPlaysTheRecordToTheSameEnd()
	{
		mClient.EnterBattle();
		GameServer.Match match;
		lock (mClient.Server.Gate)
			match = mClient.Server.Matches[mClient.Server.Matches.Count - 1];
		Assert.True(BattleClient.StepUntil(() => Hero(Player) != null && Hero(Player).Model != null, 10));
		BattleClient.Frames(100);
		ISkillInput skills = VMCache.Instance.CurScene.inputProxy.Container.SkillHandler;
		skills.Down(0, 0, 100);
		skills.Up(0, 0, 100, 1);
		string end = null;
		Assert.True(BattleClient.StepUntil(() => (end = KernelEnd()) != null, 60), "the match did not end");
		mClient.LeaveBattle();
		Assert.True(mClient.Server.ReplayPort == BattleClient.ReplayPort, "another server on this machine holds the replay port");

		// Once the match's battle has cleared its view cache (its kernel's end, then KVFacade's WAIT_TO_DESTROY), as the
		// developer overlay's replay button starts it and its end disposes it.
		Assert.True(BattleClient.StepUntil(() => GameObject.Find("WAIT_TO_DESTROY") == null, 30), "the match's battle did not end");
		ReplayLogic replay = new ReplayLogic();
		bool finished = false;
		E_GameEvent.sNotifier.Regist("REPLAY_FINISHED", delegate (ref EventArguments e) { finished = true; });
		using (BehindTheCheck check = new BehindTheCheck())
		{
			replay.Start(match.UniversalId.ToString(), match.Roles[0].Uid.ToString());
			Assert.True(BattleClient.StepUntil(() => check.Refused, 60), "the replay did not reach the frame driver's check: " + BattleClient.Screen());
			check.Begin();
		}
		string replayed = null;
		Assert.True(BattleClient.StepUntil(() => (replayed = KernelEnd()) != null, 60), "the replay did not end");
		Assert.True(BattleClient.StepUntil(() => finished, 30), "the replay did not play all its frames");
		replay.Dispose();
		Assert.Equal(end, replayed);

		DataManager.Instance.Clear();
		GlobalFunction.Instance.GotoMainScene(PBMsg.ProtoEnum.SCENE_TYPE.PVP_SCENE, true, true);
		Assert.True(BattleClient.StepUntil(() => BattleClient.Shown(BattleClient.Main), 30), "not back on the main screen");
	}
}
