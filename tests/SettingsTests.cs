// Settings: a choice made in the client's own settings view is kept by the stand-in game server, started in-process on
// loopback, and read back from the same id after the client logs in again.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DRALEBEX;
using proto;
using Xunit;

// The engine stand-in, the game's singletons and its static tables are one per process: one test of them at a time.
[Collection("Tables")]
public class SettingsTests : ZoneTestBase
{
	readonly string mScene = EngineLoop.ActiveScene;

	public SettingsTests()
	{
		// The main screen's scene (Login holds it), elsewhere the settings open on their battle page; GameLogic lives on
		// through it, as the host's GameMarker keeps it.
		UnityEngine.Object.DontDestroyOnLoad(GameLogic.Instance.gameObject);
		Scene("Login");
	}

	public override void Dispose()
	{
		UIPanelManager.HidePanelByName(UI_PANEL_NAME.PANEL_SYSTEM_SETTING);
		SystemSetModel.ins().Dispose();
		Scene(mScene);
		base.Dispose();
	}

	// Makes the named scene the active one (an empty scene when the host's table is not loaded here).
	static void Scene(string name)
	{
		if (!EngineLoop.HasScene(name))
			EngineLoop.RegisterScene(name, delegate { });
		EngineLoop.LoadScene(name);
	}

	// The game login as the client keeps it: the role, then the login event that the settings' defaults wait for.
	static void LoggedIn(LoginRsp rsp)
	{
		DataManager.Instance.PlayerInfo.RoleInfo = rsp.role_info;
		PanelEvents.notifier.DispatchCmd("LOGIN_GAME_SUCCESS");
	}

	[Fact]
	public void SubstituteChoiceIsReadBackFromItsIdAfterLoggingInAgain()
	{
		// The shipped settings table afresh.
		LoadSettingsTable();
		SystemSetModel.ins().Dispose();
		SystemSetModel.ins().init();

		// A new role: the table's defaults (substitutes accepted); the player turns it off and closes the settings.
		Connect();
		LoggedIn(TouristLogin());
		PanelEvents.notifier.DispatchCmd("PANEL_OPEN_SYSTEM_SETTING");
		BasePanel view = UIPanelManager.GetPanel(UI_PANEL_NAME.PANEL_SYSTEM_SETTING);
		Assert.True(view.IsOpen());
		Toggle substitute = view.GetChildUIScript<Toggle>("SubPanelContainer/PanelBaseSet/BaseScrollView/ScroContains/SwitchReserve");
		Assert.True(substitute.isOn);
		Click(substitute.gameObject);
		Assert.False(substitute.isOn);
		// The particle slider moved short of its end: the particle quality snaps to medium, the view quality stays high.
		view.GetChildUIScript<Slider>("SubPanelContainer/PanelBaseSet/BaseScrollView/ScroContains/ParticleSlider").value = 0.3f;
		Assert.Equal(1u, SystemSetModel.ins().getSystemSetInfoByID(13u).value);
		Assert.Equal(2u, SystemSetModel.ins().getSystemSetInfoByID(12u).value);
		UIPanelManager.BackPanel();

		// The login view's Log In, on the same zone connection: the server's answer holds the choice under the id that the
		// view reads (3), and so does the client's settings model after the login.
		LoginReq again = new LoginReq();
		again.account_id = mAccount.account;
		again.account_type = (uint)EAccountType.AT_TOURIST;
		NetworkManager.Instance.SendCmd(131072u, again);
		LoginRsp rsp = Await<LoginRsp>(131073u);
		Assert.Equal(0u, rsp.role_info.setting_info.setting_list.Find(s => s.id == 3u).value);
		LoggedIn(rsp);
		Assert.Equal(0u, SystemSetModel.ins().getSystemSetInfoByID(3u).value);
	}
}
