/*
 * Declares enums for login-scene state, skill-send and setting modes, battle-card reward types,
 * panel types and ids, and reward modes. The first three number their members from 0 by
 * declaration order, so inserting a member renumbers the ones after it; the rest use explicit
 * values.
 */
namespace DRALEBEX
{
    public enum ECurLoginSceneState
    {
        NONE,
        LOGIN_VIEW,
        MAIN_VIEW,
        MODE_MATCH_VIEW,
        SELECT_HERO_PVE_VIEW,
        FRIENDS_VIEW,
        MAIN_MENU,
        CARDS_VIEW,
        HEROS_VIEW,
        HERO_DETAIL_INFO_VIEW,
        BACK_PACK,
        CREATE_GROUNP_VIEW,
        STORE_VIEW,
        RUNE_VIEW,
        HERO_REWARD_VIEW,
        SYSTEM_SETTING_VIEW,
        LUCKY_BOX,
        MATCHING_VIEW,
        READY_TO_ENTER_GAME_VIEW,
        SELECT_HERO_PVP_VIEW,
    }

    public enum ECurSkillSendMode
    {
        MODE1,
        MODE2,
    }

    /// <summary>
    /// MODE1 is 0 in ECurSkillSendMode but 1 here, because CurSettingMode_None takes 0, so casting
    /// a mode between the two enums by its number shifts it by one.
    /// </summary>
    public enum ECurSettingMode
    {
        CurSettingMode_None,
        MODE1,
        MODE2,
    }

    /// <summary>
    /// Values start at 1, so default(EBattleCardRewardType) is 0 and names no member.
    /// </summary>
    public enum EBattleCardRewardType
    {
        BATTLE_CARD_REWARD_TYPE_PLAIN = 1,
        BATTLE_CARD_REWARD_TYPE_SPECIAL = 2,
        BATTLE_CARD_REWARD_TYPE_CHALLENGE = 3,
    }

    public enum EPanelType
    {
        Content = 0,
        ContentTips = 1,
        Component = 2,
        SubContent = 3,

        // The panel ids (GetPanelID, OpenTopViewParam.panelId, OpenPanelByID) share this enum;
        // ids that screens return as plain numbers are named here with the same numbers.
        MainMenu = 2,
        PanelCreateGrounp = 4,
        PVPSelectFriend = 4,
        PANEL_SYSTEM_SETTING = 6,
        RedemptionCodes = 6,
        PanelFriendsView = 11,
        HERO_PANEL = 12,
        EmailView = 14,
        Mail = 14,
        PANEL_ACHIEVEMENT = 21,
        ExploreCrit = 25,
        MYSTERYSHOPN = 60,
        TREASURE_CHEST = 62,
        TreasureKey = 62,
        SkillDescInBattlePanel = 67,

        // Ids that no screen returns as a number.
        MainCity = 101,
        CommonFightView = 102,
        FightSelect = 103,
        ManualRank = 104,
        EventArena = 105,
        RuneSectionView = 107,
        Item = 108,
        PanelStoreView = 110,
        PanelTrialHeroShow = 111,
        MainSceneBottomBtnsView = 112,
        SelectHero = 113,
        PanelReadyToEnterGameView = 114,
        OperationTipView = 115,
        PanelMatchingView = 116,
        PanelInviteNotifyView = 117,
        PanelHeroDetail = 118,
        PanelHeroRuneSkill = 119,
        PanelRune = 120,
        PANEL_CARDSHOW = 121,
        PANEL_HEROSHOW = 122,
        PANEL_GAME_BATTLE = 123,
        PanelBattleSceneTopView = 124,
        PANEL_MALL_RECHARGE = 125,
        SkillBtns = 126,
        PCSkillBtns = 127,
    }

    public enum ERewardMode
    {
        NotAddStar = 0,
        Normal = 1
    }
}
