// Hero select on the match connection: the client's own NetworkManagerMatch, its decoder and BridgeMatch against the stand-in
// game server, started in-process on loopback.
using System;
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;
using UnityEngine.UI;
using DRALEBEX;
using proto;
using Xunit;

// One engine stand-in and one set of the game's singletons per process: with the other tests that use them, one at a time.
[Collection("Tables")]
public class HeroSelectTests : ZoneTestBase
{
	// The pick (1025) comes back as the select view reads it: the hero from the body, the picker's seat from the head.
	[Fact]
	public void PickComesBackWithHeroAndPickersSeat()
	{
		Connect();
		Assert.NotNull(TouristLogin());
		PbFullGameRole me = JoinMatch();

		GameSelectHero echo = null;
		uint sid = 0;
		BridgeMatch.Instance.Regist(1025, delegate (IExtensible rsp)
		{
			echo = rsp as GameSelectHero;
			sid = (uint)NetworkManagerMatch.Instance.GetDecoder().GetHead().sid;
		});
		GameSelectHero pick = new GameSelectHero();
		pick.hero_id = 1001;
		NetworkManagerMatch.Instance.SendCmd(1025, pick);
		Assert.True(StepUntil(() => echo != null));
		Assert.Equal(1001u, echo.hero_id);
		Assert.Equal(me.match_role.sid, sid);
	}

	// A hero got is shown with its card, which pops in and later flies off, once the model is up.
	[Fact]
	public void HeroShownGotShowsItsCard()
	{
		LoadShippedTable(new TBL.X_Hero.Loader(), "X_Hero.bytes");
		Connect();
		DataManager.Instance.PlayerInfo.RoleInfo = TouristLogin().role_info;
		// The show opens on the main screen; a test before may have left the player in a battle or a team.
		GlobalFunction.Instance.SetGameCurState(EUserAction.E_USER_ACTION_MAIN_PANEL);

		PanelTrialHeroShowLogic logic = new PanelTrialHeroShowLogic();
		PanelEvents.notifier.DispatchCmd("PANEL_TRIAL_HERO_SHOW", new object[] { new List<int> { 1001 }, 0 });
		Transform card = logic.mView.FindChildObj("AllCards/CardItem").transform;
		Assert.True(StepUntil(() => card.localScale != Vector3.one, 5));
		UIPanelManager.BackPanel();
		UIPanelManager.DestroyPanel("PanelTrialHeroShow");
		logic.Dispose();
	}

	// Back to a hero after a skin shows that hero in its own skin: the skin before it (a world cup one here) is not kept.
	[Fact]
	public void LaterHeroInShowDropsTheSkinBefore()
	{
		LoadShippedTable(new TBL.X_Hero.Loader(), "X_Hero.bytes");
		LoadShippedTable(new TBL.X_Skin.Loader(), "X_Skin.bytes");
		Connect();
		DataManager.Instance.PlayerInfo.RoleInfo = TouristLogin().role_info;
		GlobalFunction.Instance.SetGameCurState(EUserAction.E_USER_ACTION_MAIN_PANEL);
		int bg = -1;
		Notifier.Eventhandler onBg = delegate (ref EventArguments e) { bg = (int)(e.param as IntValue); };
		PanelEvents.notifier.Regist("CHANGE_MAIN_SCENE_BG", onBg);
		GameConfig.WorldCupSkins.Add(100101);
		PanelTrialHeroShowLogic logic = new PanelTrialHeroShowLogic();
		PanelEvents.notifier.DispatchCmd("PANEL_TRIAL_HERO_SHOW", new object[] { new List<int> { 100101, 1002 }, 0 });
		GameObject back = logic.mView.FindChildObj("BtnBack");
		Assert.True(StepUntil(() => bg == 1 && back.activeSelf, 5));
		Click(back); // the first back closes the card panel
		Click(back);
		Assert.True(StepUntil(() => bg == 0, 5));
		GameConfig.WorldCupSkins.Remove(100101);
		PanelEvents.notifier.Remove("CHANGE_MAIN_SCENE_BG", onBg);
		UIPanelManager.BackPanel();
		UIPanelManager.DestroyPanel("PanelTrialHeroShow");
		logic.Dispose();
	}

	// Share after back to a later hero shares that hero, not the hero of the skin before it.
	[Fact]
	public void ShareAfterBackSharesTheLaterHero()
	{
		LoadShippedTable(new TBL.X_Hero.Loader(), "X_Hero.bytes");
		LoadShippedTable(new TBL.X_Skin.Loader(), "X_Skin.bytes");
		Connect();
		DataManager.Instance.PlayerInfo.RoleInfo = TouristLogin().role_info;
		GlobalFunction.Instance.SetGameCurState(EUserAction.E_USER_ACTION_MAIN_PANEL);
		PanelTrialHeroShowLogic logic = new PanelTrialHeroShowLogic();
		PanelEvents.notifier.DispatchCmd("PANEL_TRIAL_HERO_SHOW", new object[] { new List<int> { 100101, 1002 }, 0 });
		GameObject back = logic.mView.FindChildObj("BtnBack");
		Assert.True(StepUntil(() => back.activeSelf, 5));
		Click(back); // the first back closes the card panel
		Click(back);
		Click(logic.mView.FindChildObj("ClickShare"));
		object[] shared = UIPanelManager.GetPanel("PanelShareNewHero").m_params;
		Assert.Equal(1002, (int)shared[1]);
		Assert.True((bool)shared[3]);
		UIPanelManager.BackPanel();
		UIPanelManager.BackPanel();
		UIPanelManager.DestroyPanel("PanelShareNewHero");
		UIPanelManager.DestroyPanel("PanelTrialHeroShow");
		logic.Dispose();
	}

	// A show without the repeat flag after one with it gives the obtain text, not the conversion message.
	[Fact]
	public void ShowWithoutRepeatFlagAfterOneWithItSaysNewHero()
	{
		LoadShippedTable(new TBL.X_Hero.Loader(), "X_Hero.bytes");
		LoadShippedTable(new TBL.X_Item.Loader(), "X_Item.bytes");
		Connect();
		DataManager.Instance.PlayerInfo.RoleInfo = TouristLogin().role_info;
		GlobalFunction.Instance.SetGameCurState(EUserAction.E_USER_ACTION_MAIN_PANEL);
		PanelTrialHeroShowLogic logic = new PanelTrialHeroShowLogic();
		PanelEvents.notifier.DispatchCmd("PANEL_TRIAL_HERO_SHOW", new object[] { new List<int> { 1001 }, 0, 1 });
		Text headline = logic.mView.FindChildObj("Text").GetComponent<Text>();
		Assert.Equal(30317.GetStringById("Hero", "50", 912006.GetStringById()), headline.text);
		UIPanelManager.BackPanel();
		PanelEvents.notifier.DispatchCmd("PANEL_TRIAL_HERO_SHOW", new object[] { new List<int> { 1001 }, 0 });
		Assert.Equal(30315.GetStringById(), headline.text);
		UIPanelManager.BackPanel();
		UIPanelManager.DestroyPanel("PanelTrialHeroShow");
		logic.Dispose();
	}

	// The card got with a hero shows the card's effect description under its title, not the title again.
	[Fact]
	public void HeroShownGotCardShowsItsDescription()
	{
		LoadShippedTable(new TBL.X_Hero.Loader(), "X_Hero.bytes");
		LoadShippedTable(new TBL.X_Card.Loader(), "X_Card.bytes");
		// The cards by hero are gathered once; a show before may have gathered them from no card table.
		typeof(CardConfigExt).GetField("heroConfigList", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
		LoadShippedTable(new TBL.X_Item.Loader(), "X_Item.bytes");
		Connect();
		DataManager.Instance.PlayerInfo.RoleInfo = TouristLogin().role_info;
		GlobalFunction.Instance.SetGameCurState(EUserAction.E_USER_ACTION_MAIN_PANEL);
		PanelTrialHeroShowLogic logic = new PanelTrialHeroShowLogic();
		PanelEvents.notifier.DispatchCmd("PANEL_TRIAL_HERO_SHOW", new object[] { new List<int> { 1001 }, 0 });
		HeroCardListItemDesc card = logic.mView.FindChildObj("AllCards/CardItem").GetComponent<HeroCardListItemDesc>();
		Assert.True(StepUntil(() => card.CardName.text == 919101.GetStringById(), 5));
		Assert.Equal(919601.GetStringById(), card.DescText.text);
		UIPanelManager.BackPanel();
		UIPanelManager.DestroyPanel("PanelTrialHeroShow");
		logic.Dispose();
	}

	// Back to a later hero shows that hero's own card, not the card of the hero before it.
	[Fact]
	public void LaterHeroInShowGetsItsOwnCard()
	{
		LoadShippedTable(new TBL.X_Hero.Loader(), "X_Hero.bytes");
		LoadShippedTable(new TBL.X_Card.Loader(), "X_Card.bytes");
		LoadShippedTable(new TBL.X_Item.Loader(), "X_Item.bytes");
		typeof(CardConfigExt).GetField("heroConfigList", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
		Connect();
		DataManager.Instance.PlayerInfo.RoleInfo = TouristLogin().role_info;
		GlobalFunction.Instance.SetGameCurState(EUserAction.E_USER_ACTION_MAIN_PANEL);
		PanelTrialHeroShowLogic logic = new PanelTrialHeroShowLogic();
		PanelEvents.notifier.DispatchCmd("PANEL_TRIAL_HERO_SHOW", new object[] { new List<int> { 1001, 1002 }, 0 });
		GameObject back = logic.mView.FindChildObj("BtnBack");
		HeroCardListItemDesc card = logic.mView.FindChildObj("AllCards/CardItem").GetComponent<HeroCardListItemDesc>();
		Assert.True(StepUntil(() => card.CardName.text == 919101.GetStringById(), 5));
		Click(back); // the first back closes the card panel
		Click(back);
		Assert.True(StepUntil(() => card.CardName.text == 919201.GetStringById(), 5));
		UIPanelManager.BackPanel();
		UIPanelManager.DestroyPanel("PanelTrialHeroShow");
		logic.Dispose();
	}

	// Offline, the page in use of a hero whose runes are not all at max level takes its colours' levels into the battle.
	[Fact]
	public void OfflineRunePageKeepsTheRuneLevels()
	{
		LoadShippedTable(new TBL.X_Hero.Loader(), "X_Hero.bytes");
		LoadShippedTable(new TBL.X_ConstantValue.Loader(), "X_ConstantValue.bytes");
		LoadShippedTable(new TBL.X_Skill.Loader(), "X_Skill.bytes");
		Connect();
		DataManager.Instance.PlayerInfo.RoleInfo = TouristLogin().role_info;
		bool networkMode = VMConfig.NetworkMode;
		VMConfig.NetworkMode = false;
		// The settings model as the client's start makes it (a test before may have left it disposed).
		SystemSetModel.ins().Dispose();
		SystemSetModel.ins().init();
		PanelSelectHeroView view = (PanelSelectHeroView)UIPanelManager.ShowPanel("PanelSelectHeroView");
		view.UpdateHeroModle(0, 1001);
		List<PbRuneV3ColorInfo> colors = DataManager.Instance.PlayerInfo.RoleInfo.rune_info.rune_v3_info.profession_list[0].color_list;
		colors[1].level = 7;
		Click(view.FindChildObj("Btns/BtnRune"));
		Assert.Equal(colors.ConvertAll(c => (int)c.level), DataManager.Instance.GlobalData.RuneIdsForPVE.ConvertAll(r => r.value));
		UIPanelManager.DestroyPanel("PanelSelectHeroView");
		VMConfig.NetworkMode = networkMode;
	}
}
