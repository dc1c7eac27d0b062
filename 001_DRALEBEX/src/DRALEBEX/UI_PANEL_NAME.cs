/*
 * Holds the string names that identify UI panel prefabs as public const fields on one class, so
 * callers pass a symbol instead of typing the literal. The class has no state and no methods. A C#
 * const is copied into each referencing assembly at compile time, so changing a value means
 * rebuilding everything that uses it. Every value in the class is a distinct string, and a new
 * entry should keep it that way.
 */
namespace DRALEBEX
{
	/// <summary>
	/// UI 界面预设体Prefab的名称定义
	/// 每个名字与PanelName一致, 文件名称与该名字一致
	/// </summary>
	public class UI_PANEL_NAME
	{
		/// <summary>
		/// Most values are "Panel" followed by PascalCase words, but several entries below break
		/// that pattern, so copy a value exactly instead of deriving it from its constant name.
		/// </summary>
		public const string PANEL_LOGIN_VIEW = "PanelLoginView";
		public const string PANEL_PROGRESS_VIEW = "PanelProgressView";
        public const string PANEL_LOAD_BATTLE_VIEW = "PanelLoadBattleView";

        public const string PANEL_ACCOUNT_VIEW = "PanelAccountView";
        public const string PANEL_SELECT_SERVERS_VIEW = "PanelSelectServersView";
        public const string PANEL_CREATE_ROLE_VIEW = "PanelCreateRoleView";
        public const string PANEL_MODE_SELECT_VIEW = "PanelModeSelectView";
        public const string PANEL_SELECT_HERO_VIEW = "PanelSelectHeroView";
		/// <summary>
		/// The constant name ends in _VIEW, yet its value has no View suffix; only the value has to
		/// match the prefab file.
		/// </summary>
		public const string PANEL_SKILL_BTNS_VIEW = "PanelSkillBtns";
        /// <summary>
        /// Differs from PANEL_SKILL_BTNS_VIEW only by the trailing Steam, so the two name separate
        /// prefabs.
        /// </summary>
        public const string PANEL_SKILL_BTNS_STEAM_VIEW = "PanelSkillBtnsSteam";

        public const string PANEL_MAIN_MENU_VIEW = "PanelMainMenuView";

		/// <summary>
		/// The value drops the word Battle that the constant name carries.
		/// </summary>
		public const string PANEL_BATTLE_SCENE_TOP_VIEW = "PanelSceneTop";
	    public const string PANEL_BATTLE_RESULT_VIEW = "PanelBattleResultView";


        public const string PANEL_READY_TO_ENTER_GAME_VIEW = "PanelReadyToEnterGameView";

        /// <summary>
        /// PanelMainView and PanelMainMenuView above are separate values; choose by the full
        /// string.
        /// </summary>
        public const string PANEL_MAIN_VIEW = "PanelMainView";
		public const string PANEL_RECHARGE_VIEW = "PanelRechargeView";
		public const string PANEL_FIRST_RECHARGE_VIEW = "PanelFirstRechargeView";


		public const string PANEL_TREASURE_BOX_VIEW = "PanelTreasureBoxView";

		public const string PANEL_HEROS_VIEW = "PanelHerosView";
		public const string PANEL_HERO_DETAIL_VIEW = "PanelHeroDetailView";

		/// <summary>
		/// Unlike its neighbours, this value is written with underscores, so a text search for
		/// PanelBuyView will miss it.
		/// </summary>
		public const string PANEL_BUY_VIEW = "Panel_Buy_View";
        public const string PANEL_STORE_VIEW = "PanelStoreView";
		/// <summary>
		/// This and PANEL_BUY_TIPS (PanelBuyItemTipsView) share the PanelBuyItem prefix but are
		/// separate names.
		/// </summary>
		public const string PANEL_BUY_ITEM_VIEW = "PanelBuyItemView";
		public const string PANEL_GET_ITEM_VIEW = "PanelGetItemView";

	    public const string PANEL_LUCKY_BOX = "PanelLuckyBoxView";

		public const string PANEL_RUNE_MAIN_VIEW = "PanelRuneMainView";
        public const string PANEL_RUNE_LEVELUP_VEW = "PanelRuneLevelUp";

        public const string PANEL_SUPERRUNE_TIPS = "PanelSuperRuneTipsView";
	    public const string PANEL_RUNE_CHEST_TIPS = "PanelNewRuneChestTipsView";

        public const string PANEL_MINI_MAP_VIEW = "PanelMiniMapView";
        public const string PANEL_BIG_MAP_VIEW = "PanelBigMapView";

		public const string PANEL_BATTLE_VIEW = "PanelBattleView";

		public const string PANEL_REBORN_VIEW = "PanelReBornView";

        public const string PANEL_PERSONAL_RESULT_VIEW = "PanelPersonalResultView";

		public const string PANEL_FRIENDS_VIEW = "PanelFriendsView";
		public const string PANEL_CREATE_MY_GROUNP_VIEW = "PanelCreateMyGrounpView";

		public const string PANEL_BACKPACK_VIEW = "PanelBackpackView";
        public const string PANEL_SKILL_DESC_IN_BATTLE_VIEW = "PanelSKillDescInBattleView";

        public const string PANEL_TOP_VIEW = "PanelTopView";

        public const string PANEL_DAILY_VIEW = "PanelDailyView";
        public const string PANEL_ACHIEVEMENT_VIEW = "PanelAchievementView";
        public const string PANEL_COMPETITIVE_VIEW = "PanelCompetitiveView";
        public const string PANEL_COMPETITVE_RESULT_VIEW = "PanelCompetitveResultView";

        //界面右下按钮
        public const string PANEL_MAIN_SCENE_BOTTOM_BTNS_VIEW = "PanelMainSceneBottomBtnsView";

        public const string PANEL_PURCHASE_CARD_VIEW = "PanelPurchaseCardView";



	    /// <summary>
	    /// The value does not start with Panel; in GMPanel the word comes last.
	    /// </summary>
	    public const string GM_PANEL = "GMPanel";

		public const string PANEL_SWIT_MASK = "PanelSwitMask";

	    /// <summary>
	    /// This and the next constant differ only by the trailing digit 1 or 2.
	    /// </summary>
	    public const string PANEL_WUYE_EFFECT1 = "PanelWuYeJiangLin1";
        public const string PANEL_WUYE_EFFECT2 = "PanelWuYeJiangLin2";

		public const string PANEL_WAITING_VIEW = "PanelWaitingView";

        /// <summary>
        /// Another value without the Panel prefix, as are the pop-tip and dialog names further
        /// down.
        /// </summary>
        public const string NEW_GUIDE_HEAD_TIPS = "NewGuideHeadTips";

	    public const string PANEL_TIPS_WITH_SCROLL_TEXT = "PanelTipsWithScrollText";
	    public const string PANEL_TIPS_WITH_BTN = "PanelTipsWithBtn";
        /// <summary>
        /// 有关闭按钮的面板，可添加item
        /// </summary>
		public const string PANEL_TIPS_SINGLE_TEXT = "PanelTipsWithText";
        /// <summary>
        /// 没有按钮的弹出，可添加item
        /// </summary>
		public const string PANEL_TIPS_MULTI_TEXT = "PanelTipsWithoutBtn";


		/// <summary>
		/// These three values end in PopTips and carry no Panel prefix.
		/// </summary>
		public const string BATTLE_GUIDE_POP_TIPS = "BattleGuidePopTips";
        public const string GUIDE_BASE_CONTROL_POP_TIPS = "GuideBaseControlPopTips";
        public const string STEAM_GUIDE_CONTROL_POP_TIPS = "SteamGuideControlPopTips";

	    public const string PANEL_NOTICE = "PanelNotice";
		public const string GUIDE_DIALOG = "GuideDialog";


	    public const string PANEL_MATCHING_VIEW = "PanelMatchingView";
		public const string RELOAD_BULLET_VIEW = "ReLoadBulletView";  //弹药填充处理DEMO界面

        public const string PANEL_TEAM_RESULT_VIEW = "PanelTeamResultView";
        public const string PANEL_TRIAL_HERO_SHOW = "PanelTrialHeroShow";

        public const string PANEL_CARD_SHOW = "PanelCardShow";
        public const string PANEL_MAIN_CHAT = "PanelMainChat";
        public const string PANEL_FIGHT_CONVENIENT_NEWS_SET = "PanelFightConvenientNewsSet";
        public const string PANEL_CHAT_IN_FIGHT = "PanelChatInFight";
        public const string PANEL_MAIL = "PanelMail";
		public const string PANEL_READ_MAIL = "PanelReadMail";

        public const string PANEL_NEW_MODE_OPEN_VIEW = "PanelNewModeOpenView";
		public const string MENU_CHAT = "MenuChat";

        public const string PANEL_INPUT = "PanelInput";

        /// <summary>
        /// This and the next two values end in Panel instead of starting with it.
        /// </summary>
        public const string HERO_STATE_PANEL = "HeroStatePanel";

        public const string BATTLE_REPORT_PANEL = "BattleReportPanel";

        /// <summary>
        /// The value adds the word Action that the constant name lacks.
        /// </summary>
        public const string SKILL_ENTRY_PANEL = "SkillEntryActionPanel";

        public const string PANEL_INVITE_NOTIFY_VIEW = "PanelInviteNotifyView";
		public const string PANEL_RECEIVE_TREASURE_BOX_TIPS = "PanelReceiveTreasureBoxTips";
		public const string PANEL_SYSTEM_SETTING = "PanelSystemSetting";
		public const string PANEL_LEVEL_UP_NOTE = "PanelLevelUpNote";
	    /// <summary>
	    /// The value ends in singular Tip although the constant says TIPS.
	    /// </summary>
	    public const string PANEL_SMALL_TIPS = "PanelSmallTip";
        public const string PANEL_TALENT_DESCINFO = "PanelTalentDescInfo";
	    public const string PANEL_TIPS_WITH_TWO_BTN = "PanelTipsWithTwoBtn";
	    public const string PANEL_TIPS_WITH_ADD_FRIEND = "PanelTipsWithAddFriend";
	    public const string PANEL_TIPS_WITH_GAMEON_LIST = "PanelTipsWithGameOnList";
		public const string PANEL_TIPS_WITH_GAMEON_CODE = "PanelTipsWithGameOnCode";
	    public const string PANEL_CHEST_TIPS = "PanelChestTips";
        public const string PANEL_OPERATION_TIP = "PanelOperationTipView";
		public const string PANEL_PLAYERINFO = "PanelPlayerInfoView";
		/// <summary>
		/// PANEL_CHANGEHEAD resolves to PanelPlayerHeadView, whose words differ from the constant
		/// name.
		/// </summary>
		public const string PANEL_CHANGEHEAD = "PanelPlayerHeadView";
		public const string PANEL_BUY_TIPS = "PanelBuyItemTipsView"; //使用/购买的提示
	    public const string PANEL_REFRESHCHEST_VIEW = "PanelRefreshChestView";
	    /// <summary>
	    /// The value PanelGetRunes shares no wording with SHOWRUNELIST.
	    /// </summary>
	    public const string PANEL_SHOWRUNELIST_VIEW = "PanelGetRunes";
	    public const string PANEL_BUY_RUNEPOP = "PanelBuyRunePop";
	    /// <summary>
	    /// Maps to PanelPlayerHistoryDetailView, a longer name than the constant suggests.
	    /// </summary>
	    public const string PANEL_HISTORY_BATTLE = "PanelPlayerHistoryDetailView";
		public const string PANEL_ZENLEFEN_LOGIN = "PanelZenlefenLogin";
        public const string PANEL_SHOW_SPECIAL = "PanelShowDrawSpecialItem";
        public const string PANEL_BATTLE_SHARE = "PanelBattleShare";
        public const string PANEL_SHARE_DISPLAY = "PanelShareDisplay";
        /// <summary>
        /// The value ends in NewHero, not in a second Share.
        /// </summary>
        public const string PANEL_SHARE_NEWSHARE = "PanelShareNewHero";
        public const string PANEL_SHARE_TEAMRESULT = "PanelTeamResultShare";
        public const string PANEL_SHARE_COMPETIVE = "PanelCompetiveResultShare";
        public const string PANEL_BATTLE_GUIDE = "PanelBattleGuide";
        public const string PANEL_SELECT_HERO_RUNE_DESC = "PanelSelectHeroRuneDescriptionView";
        /// <summary>
        /// 评估提示
        /// </summary>
        public const string PANEL_ESTIMATE_TIP = "PanelTipsEstimate";

		/// <summary>
		/// 战斗卡熟练度Tip
		/// </summary>
		public const string PANEL_COMBATCARDEXP_TIP = "PanelCombatCardEXPTip";

		/// <summary>
		/// 商品没有购买的提示
		/// </summary>
		public const string PANEL_NOTPOURCHASED_TIP = "PanelNotPurchasedTip";

		public const string PANEL_SELECT_MATCH_SERVER = "PanelSelectMatchServerView";
        public const string PANEL_MYSTER_BOX_VIEW = "PanelMysterBoxView";
        /// <summary>
        /// PanelTreasureChestView and PANEL_TREASURE_BOX_VIEW (PanelTreasureBoxView) are two
        /// separate names.
        /// </summary>
        public const string PANEL_TREASURE_CHEST_VIEW = "PanelTreasureChestView";
        public const string PANEL_MYSTER_ITEM_TIPS = "PanelMysterItemTipsView";
        public const string PANEL_MYSTER_SHOW_ITEM_VIEW = "PanelMysterShowItemView";

        /// <summary>
        /// 战斗卡界面UI
		/// </summary>
		public const string PANEL_BATTLECARD = "PanelBattleCard";
        /// <summary>
        /// 战斗卡升级中界面
        /// </summary>
        public const string PANEL_BATTLECARD_UPGRADING = "PanelBattleCardUpgrading";
        /// <summary>
        /// 战斗卡购买界面
        /// </summary>
        public const string PANEL_BATTLECARD_BUY = "PanelBattleCardBuy";
        /// <summary>
        /// 购买一个战斗卡界面
        /// </summary>
        public const string PANEL_BUYAABATTLECARD = "PanelBuyABattleCardTip";

        public const string PANEL_BATTLECARDBUYLIST = "PaneBattleCardBuyList";
        public const string PANEL_BATTLECARDGIFBAGTIP = "PanelBattleCardGiftBagTip";
	}
}
