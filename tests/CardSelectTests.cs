// Cards in hero select: the role's cards as the client's own DataPlayerInfo reads them from the login answer of the
// stand-in game server, started in-process on loopback.
using System;
using ProtoBuf;
using UnityEngine;
using DRALEBEX;
using proto;
using Xunit;

// One engine stand-in and one set of the game's singletons per process: with the other tests that use them, one at a time.
[Collection("Tables")]
public class CardSelectTests : ZoneTestBase
{
	readonly bool mNetworkMode = VMConfig.NetworkMode;

	public override void Dispose()
	{
		VMConfig.NetworkMode = mNetworkMode;
		base.Dispose();
	}

	// A new role's first hero comes with the cards the shipped card table gives it, so the select view offers them as
	// usable (online, only a card the role got counts).
	[Fact]
	public void FirstHerosCardsAreUsableAfterLogin()
	{
		Connect();
		LoginRsp rsp = TouristLogin();
		Assert.NotNull(rsp);

		// As the game login keeps it.
		DataManager.Instance.PlayerInfo.RoleInfo = rsp.role_info;
		VMConfig.NetworkMode = true;
		Assert.True(DataManager.Instance.PlayerInfo.IsCardActiveOnSelectHero(1001, 200101));
		Assert.True(DataManager.Instance.PlayerInfo.IsCardActiveOnSelectHero(1001, 200102));
	}
}
