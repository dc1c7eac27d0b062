// Teams: a member who joined by an invitation goes back from the team view; the client's own team logic and views against
// the stand-in game server, started in-process on loopback, and a leader on a second zone connection.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using DRALEBEX;
using GameServer;
using ProtoBuf;
using proto;
using Xunit;

// One engine stand-in and one set of the game's singletons per process: with the other tests that use them, one at a time.
[Collection("Tables")]
public class TeamTests : ZoneTestBase
{
	// The member's back (the top bar's) sends its quit: the server's team is left and the leader hears the team without it.
	[Fact]
	public void MembersBackLeavesTheTeamAndTheLeaderSeesIt()
	{
		PanelCreateMyGrounpLogic team = new PanelCreateMyGrounpLogic();
		team.InitEvent();
		TcpClient leader = new TcpClient("127.0.0.1", mServer.ZonePort);
		// What the leader's connection hears, in order.
		List<KeyValuePair<uint, byte[]>> heard = new List<KeyValuePair<uint, byte[]>>();
		Thread reader = new Thread(delegate ()
		{
			uint cmd;
			byte[] body;
			while (Wire.ReadZone(leader.GetStream(), out cmd, out body))
				lock (heard) heard.Add(new KeyValuePair<uint, byte[]>(cmd, body));
		});
		reader.Start();
		Func<uint, Func<byte[], bool>, bool> leaderHears = delegate (uint cmd, Func<byte[], bool> test)
		{
			return StepUntil(() => { lock (heard) return heard.Exists(m => m.Key == cmd && test(m.Value)); });
		};
		try
		{
			Connect();
			LoginRsp login = TouristLogin();
			// As the game login keeps it.
			DataManager.Instance.PlayerInfo.RoleInfo = login.role_info;

			AccountCreateTouristAccountReq create = new AccountCreateTouristAccountReq();
			create.device_id = "leader-" + Guid.NewGuid().ToString("N");
			Wire.Send(leader.GetStream(), Wire.ZoneFrame(0xF0002, 0, Wire.Encode(create)));
			AccountCreateTouristAccountRsp account = null;
			Assert.True(leaderHears(0xF0003, body => (account = Wire.Decode<AccountCreateTouristAccountRsp>(body)) != null));
			LoginReq leaderLogin = new LoginReq();
			leaderLogin.account_id = account.account;
			leaderLogin.account_type = (uint)EAccountType.AT_TOURIST;
			Wire.Send(leader.GetStream(), Wire.ZoneFrame(131072, account.uid, Wire.Encode(leaderLogin)));
			Assert.True(leaderHears(131073, body => true));

			// The leader invites the player to a team of three; the player accepts and, as the invitation's logic does on
			// the answer, keeps the team and opens the team view.
			TeamMatchInviteReq invite = new TeamMatchInviteReq();
			invite.friend_uid = mAccount.uid;
			invite.game_mode = 2;
			invite.team_max_cnt = 3;
			Wire.Send(leader.GetStream(), Wire.ZoneFrame(131334, account.uid, Wire.Encode(invite)));
			ClientInviteMatchNofify invited = Await<ClientInviteMatchNofify>(12295u);
			Assert.NotNull(invited);
			TeamMatchAcceptInviteReq accept = new TeamMatchAcceptInviteReq();
			accept.from_uid = invited.from_uid;
			accept.match_group_leader_uid = invited.match_group_leader_uid;
			NetworkManager.Instance.SendCmd(131338u, accept);
			TeamMatchAcceptInviteRsp joined = Await<TeamMatchAcceptInviteRsp>(131339u);
			Assert.Equal(2, joined.team_member_list.Count);
			DataManager.Instance.GlobalData.GameMode = invited.game_mode;
			DataManager.Instance.GlobalData.TeamerMaxCount = (int)invited.team_max_cnt;
			DataManager.Instance.GlobalData.MyTeamMembers = joined.team_member_list;
			UIPanelManager.HideAllPanelInCanvas();
			PanelEvents.notifier.DispatchCmd("PANEL_CREATE_GROUNP_OPEN", null);
			Assert.True(UIPanelManager.IsOpen("PanelCreateMyGrounpView"));
			Assert.True(leaderHears(12296, body => Wire.Decode<ClientTeamMatchJoinNofity>(body).team_member_list.Count == 2));

			Click(UIPanelManager.GetPanel("PanelTopView").FindChildObj("Top/BtnBack"));
			Assert.True(leaderHears(12296, body =>
			{
				ClientTeamMatchJoinNofity n = Wire.Decode<ClientTeamMatchJoinNofity>(body);
				return n.from_uid == mAccount.uid && n.team_member_list.Count == 1 && n.team_member_list[0] == account.uid;
			}));
			Assert.False(UIPanelManager.IsOpen("PanelCreateMyGrounpView"));
		}
		finally
		{
			leader.Close();
			reader.Join();
			// The logic's dispose leaves its view with the panel manager: a later test's view is a new one.
			UIPanelManager.DestroyPanel("PanelCreateMyGrounpView");
			team.Dispose();
			UIPanelManager.HidePanelByName("PanelTopView");
		}
	}

	// The leader's team view with a member in settlement before one who is not: the start stays blocked.
	[Fact]
	public void AnySettlingMemberBlocksTheLeadersStart()
	{
		PanelCreateMyGrounpLogic team = new PanelCreateMyGrounpLogic();
		team.InitEvent();
		ulong uid = GameConfig.uid;
		try
		{
			Connect();
			DataManager.Instance.PlayerInfo.RoleInfo = TouristLogin().role_info;
			GameConfig.uid = mAccount.uid;
			PbRoleIconInfo settling = new PbRoleIconInfo();
			settling.uid = 1001;
			settling.cur_action = (uint)EUserAction.GameEndEnter;
			PbRoleIconInfo idle = new PbRoleIconInfo();
			idle.uid = 1002;
			DataManager.Instance.PlayerInfo.UpdatePlayersDetails(new List<PbRoleIconInfo> { settling, idle });
			DataManager.Instance.GlobalData.TeamerMaxCount = 3;
			DataManager.Instance.GlobalData.MyTeamMembers = new List<ulong> { mAccount.uid, 1001, 1002 };
			UIPanelManager.HideAllPanelInCanvas();
			PanelEvents.notifier.DispatchCmd("PANEL_CREATE_GROUNP_OPEN", null);

			Assert.Null(UGUIClickHandler.Get(UIPanelManager.GetPanel("PanelCreateMyGrounpView").FindChildObj("Left/BtnStart")).onPointerClick);
		}
		finally
		{
			GameConfig.uid = uid;
			UIPanelManager.DestroyPanel("PanelCreateMyGrounpView");
			UIPanelManager.HidePanelByName("PanelTopView");
			team.Dispose();
		}
	}
}
