// Daily missions: a match that the stand-in game server ends counts for the role's missions; the claim goes through the
// client's NetworkManager and NetworkManagerMatch, against the server started in-process on loopback.
using System;
using ProtoBuf;
using DRALEBEX;
using DRALEBEXTweenerEngine;
using proto;
using Xunit;

// One engine stand-in and one set of the game's singletons per process: with the other tests that use them, one at a time.
[Collection("Tables")]
public class MissionTests : ZoneTestBase
{
	// The battle reports a win for the player's side (GameEnd, as the battle kernel sends it when a battle is decided):
	// "Win one battle today" is accomplished, and its claim gives the row's reward (a silver key) once; so is an
	// achievement that counts matches.
	[Fact]
	public void DailyMissionClaimAfterAWonMatchGivesItsRewardOnce()
	{
		Connect();
		LoginRsp login = TouristLogin();
		PbRoleNewMission win = login.role_info.daily_mission_info.mission_list.Find(m => m.conf_id == 2);
		Assert.Equal(DAILY_MISSION.PROGRESS, win.state);
		int keys = login.role_info.basic_info.silver_key;

		PbFullGameRole me = JoinMatch();

		// The role as the server last sent it (ClientSyncUserData), and how many times it was sent.
		PbRoleInfo role = null;
		int syncs = 0;
		Action<IExtensible> synced = delegate (IExtensible rsp) { role = (rsp as ClientSyncUserData).role_info; syncs++; };
		BridgeZone.Instance.Regist(12292u, synced);
		try
		{
			GameEnd end = new GameEnd();
			end.win_team = me.match_role.team_id;
			NetworkManagerMatch.Instance.SendCmd(1006, end);
			Assert.True(StepUntil(() => syncs == 1));
			Assert.Equal(DAILY_MISSION.COMPLETE, role.daily_mission_info.mission_list.Find(m => m.conf_id == 2).state);

			DailyMissionRedeemRewardReq claim = new DailyMissionRedeemRewardReq();
			claim.conf_id = win.conf_id;
			claim.slot_id = win.slot_id;
			NetworkManager.Instance.SendCmd(131428u, claim);
			DailyMissionRedeemRewardRsp first = Await<DailyMissionRedeemRewardRsp>(131429u);
			Assert.Equal(0, first.ret.ret);
			PbItem key = Assert.Single(first.items);
			Assert.Equal(9041u, key.id);
			Assert.Equal(1, key.count);

			NetworkManager.Instance.SendCmd(131428u, claim);
			Assert.NotEqual(0, Await<DailyMissionRedeemRewardRsp>(131429u).ret.ret);
			// The same match accomplished the achievement "First Battle" (400001): its claim gives its gold.
			MissionRedeemRewardReq achievement = new MissionRedeemRewardReq();
			achievement.mission_conf_id = 400001;
			NetworkManager.Instance.SendCmd(131126u, achievement);
			MissionRedeemRewardRsp got = Await<MissionRedeemRewardRsp>(131127u);
			Assert.Equal(0, got.ret.ret);
			Assert.Equal(200, Assert.Single(got.real_productions).count);
			// Each claim sends the role again.
			Assert.True(StepUntil(() => syncs == 4));
			Assert.Equal(keys + 1, role.basic_info.silver_key);
			Assert.Equal(DAILY_MISSION.FINISH, role.daily_mission_info.mission_list.Find(m => m.conf_id == 2).state);
			Assert.Equal((uint)PbRoleMission.State.MissionStat_RedeemedReward, role.mission_info.achievement_list.Find(m => m.id == 400001).state);
		}
		finally
		{
			BridgeZone.Instance.Remove(12292u, synced);
		}
	}
}
