// Reconnect: a role whose match still runs logs in again, and the client's own GameLogin and ReconnectLogic take it back into
// the match at the match's step, against the stand-in game server started in-process on loopback.
using System;
using System.Collections.Generic;
using UnityEngine;
using DRALEBEX;
using proto;
using Xunit;

// The engine stand-in, the game's singletons and its static tables are one per process: this runs in the collection of the
// other tests that use them, one at a time.
[Collection("Tables")]
public class ReconnectTests : ZoneTestBase
{
	[Fact]
	public void LoginWhileInAMatchLeadsBackToItsHeroSelect()
	{
		// The server holds a role whose match has got past prepare to hero select.
		GameServer.Match match;
		GameServer.Account account;
		lock (mServer.Gate)
		{
			account = mServer.Accounts.Create((uint)EAccountType.AT_TOURIST, "reconnect-test-" + Guid.NewGuid().ToString("N"));
			match = new GameServer.Match(mServer, mServer.NextGameId(), new List<GameServer.Account> { account });
			mServer.Matches.Add(match);
			match.Status = GameServer.Match.SELECT;
		}

		Connect();

		// The login answer names the running match (cur_game); the client's GameLogin keeps it and turns reconnect mode on.
		LoginReq req = new LoginReq();
		req.account_id = account.Uid.ToString();
		req.account_type = (uint)EAccountType.AT_TOURIST;
		NetworkManager.Instance.SendCmd(131072u, req);
		Assert.True(StepUntil(() => GameLogic.Instance.mReconnector.ReconnectMode));
		Assert.Equal(match.GameId, DataManager.Instance.PlayerInfo.RoleInfo.game_info.cur_game.game_id);

		// The main screen asks for the battle reconnect in reconnect mode: the match connection comes back, and the match's
		// init info names its step, where the client takes up the match again.
		FightListInfo fight = DataManager.Instance.mFightListInfo;
		fight.mGameStatus = EGameStatus.E_GAME_STATUS_NOT_EXIST;
		E_NetMsg.sPipe.DispatchCmd(E_NetMsg.RECONNECT_BATTLE_SERVER, null);
		Assert.True(StepUntil(() => fight.mGameStatus == EGameStatus.E_GAME_STATUS_SELECT_HERO));
		lock (mServer.Gate)
		{
			Assert.NotNull(match.RoleBySid(account.Sid).Connection);
		}
		Assert.True(DataManager.Instance.GlobalData.IsInMatching);
		Assert.False(GameLogic.Instance.mReconnector.ReconnectMode);
	}
}
