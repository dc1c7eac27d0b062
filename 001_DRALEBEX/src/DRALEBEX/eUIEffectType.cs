/*
 * Maps each UI or scene effect to a fixed integer code and, through a DescriptionAttribute on the
 * member, to a resource path written without a file extension. Each value is set by hand, so the
 * number identifies a member, not its position in the source; values jump out of order and leave
 * wide gaps. A caller that needs the path reads the attribute off the enum's field by reflection.
 * It finds that field by the member's name, because attributes belong to fields and not to values.
 * The same file name can appear under two folders, Tx_prefab and ui_new_tx, so only the full path
 * tells such entries apart.
 */
using System.ComponentModel;

namespace DRALEBEX
{
    /// <summary>
    /// The underlying type is int. default(eUIEffectType), and so any field or array element never
    /// assigned, is 0, which is BulletEmpty rather than None; code that means "no effect" has to
    /// set None itself. A cast from any int succeeds even when no member has that number:
    /// (eUIEffectType)18 is legal, ToString then gives "18", and a name-based field lookup finds
    /// nothing. Enum.IsDefined separates such values from real members; for 18 it returns false,
    /// for 20 it returns true.
    /// </summary>
    public enum eUIEffectType
    {
        /// <summary>
        /// None is the only negative member and has no attribute; every member that carries a path
        /// lies between 0 and 219. A test of value &lt; 0 therefore singles out None, while value
        /// &gt;= 0 still lets through numbers with no member, such as 35, and the path-less block
        /// from 220 to 230.
        /// </summary>
        None = -1,


        /// <summary>
        /// 法力条空特效
        /// </summary>
        [Description("UI/Common/Prefab/Tx_prefab/ui_nengliang2")]
        BulletEmpty = 0,
        /// <summary>
        /// 法力条满副本 特效
        /// </summary>
        [Description("UI/Common/Prefab/Tx_prefab/ui_sliderpower")]
        BulletFull = 1,

        /// <summary>
        /// 恭喜获得副本 符文
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui3_fuwen")]
        RuneEffect = 2,
        /// <summary>
        /// 匹配界面匹配到人特效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui01_pipei")]
        MatchingReadyEffect = 3,
        /// <summary>
        /// 抽卡展示特效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui4_huode_kp")]
        CardShowEffext = 4,
        /// <summary>
        /// 试用英雄界面试用英雄特效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui06_zbj")]
        TrialHeroEffect = 5,
        /// <summary>
        /// 匹配界面提示 左边特效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui08_chuxian_pd")]
        MatchingNoteViewEffect1 = 6,
        /// <summary>
        /// /// 匹配界面提示 右边特效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui08_xunhuan_pd")]
        MatchingNoteViewEffect2 = 7,
        /// <summary>
        /// 升级界面大表情
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui10_shengji_02")]
        LevelUpViewEffect = 8,
        /// <summary>
        /// 金宝箱特效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui_golden_smbox")]
        BoxGoldEffect = 9,
        /// <summary>
        ///  银宝箱特效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui_silver_smbox")]
        BoxSilverEffect = 10,
        /// <summary>
        /// 双彩蛋宝箱特效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui_double_surprise_smbox")]
        BoxDoubleEffect = 11,
        /// <summary>
        /// 特殊宝箱小特效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui_flash01_smbox")]
        BoxSpecialSmallEffect = 12,
        /// <summary>
        /// 特殊宝箱大特效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui_flash02_smbox")]
        BoxSpecialBigEffect = 13,
        /// <summary>
        /// 抽取物品时的特效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui02_store_loop")]
        BoxDrawItemEffect = 14,
        /// <summary>
        /// 选择心愿卡时使用的英雄卡的特效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui19_card_bian")]
        SelectCardEffect = 15,

        /// <summary>
        /// 福袋旋转特效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui02_store")]
        LuckyBoxRoatationEffect = 27,

        /// <summary>
        /// 升级符文时使用的特效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui24_RuneUpgrade")]
        RuneLevelUp = 16,

        /// <summary>
        /// 超级符文升级特效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui24_SRuneUpgrade")]
        SuperRuneLevelUp = 17,

        /// <summary>
        /// 带一个按钮的tips的下方的特效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui15_lingqujiangli")]
        TipsWithBtnEffect1 = 20,

        /// <summary>
        /// 符文列表界面背景特效
        /// </summary>
        [Description("UI/Common/Prefab/Tx_prefab/ui26_reward_maxlv")]
        RuneListBgEffect = 21,

        /// <summary>
        /// 抽到符文所在的界面背景特效
        /// </summary>
        [Description("UI/Common/Prefab/Tx_prefab/ui26_reward_bg_loop")]
        ShowRuneBgEffect = 22,

        /// <summary>
        /// 开启超级符文宝箱动画
        /// </summary>
        [Description("UI/Common/Prefab/Tx_prefab/ui26_treasurebox_open_sp")]
        RuneSuperOpenEffext = 23,

        /// <summary>
        /// 开启普通符文宝箱动画
        /// </summary>
        [Description("UI/Common/Prefab/Tx_prefab/ui26_treasurebox_open")]
        RuneOpenEffext = 24,

        /// <summary>
        /// 自由活动界面金宝箱特效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui_golden_smbox_01")]
        FreeActiveGolden = 25,

        /// <summary>
        /// 自由活动界面银宝箱特效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui_silver_smbox_01")]
        FreeActiveSilver = 26,

        /// <summary>
        /// 加载界面特效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui5_loading_zq")]
        LoadBattleViewEffect = 30,

        /// <summary>
        /// //聊天NPC左上角的宝箱
        /// /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui07_baoxiang_rc_1")]
        MainViewChestIconEffect = 40,

        /// <summary>
        /// 聊天弹窗雪花
        /// </summary>
        [Description("Scene/Effects/Prefab/snow_MainView")]
        MainViewHeroEffect = 41,

        /// <summary>
        /// 币赛胜利光芒圈
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui11_firsr_win_guang")]
        PanelMainViewFristVictory = 42,

        /// <summary>
        /// 聊天NPC横幅
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui17_laba")]
        PanelMainViewWorldMessageBigSpeakerEffect = 43,

        /// <summary>
        /// 对话方框闪光
        /// </summary>
        [Description("UI/Common/Prefab/Tx_prefab/ui_icon_liuguang")]
        BtnLiuguangEffect = 50,

        /// <summary>
        /// 主界面宝箱icon
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui07_baoxiang_rc")]
        PanelDailyViewChestIconEffect = 60,
               

        /// <summary>
        /// 主播英雄
        /// </summary>
        [Description("UI/Common/Prefab/Tx_prefab/xdyingxiong_ui")]
        PanelSelectHeroMySelfEffect = 70,

        /// <summary>
        /// 胜利奖杯
        /// </summary>
        [Description("UI/Common/Prefab/Tx_prefab/victory_fx")]
        PanelBattleOverVictoryEffect = 80,

        /// <summary>
        /// 失败奖杯
        /// </summary>
        [Description("UI/Common/Prefab/Tx_prefab/defeat_fx")]
        PanelBattleOverDefeatEffect = 81,

        /// <summary>
        /// 平局奖杯
        /// </summary>
        [Description("UI/Common/Prefab/Tx_prefab/draw_fx")]
        PanelBattleOverDrawEffect = 82,

        /// <summary>
        /// 切换装备后的技能状态切换特效
        /// </summary>
        [Description("Scene/Effects/Prefab/status_switching")]
        CarModeStatusChangeEffect = 83,

        /// /////////////////////////保底宝箱////////////////////////
        /// <summary>
        /// 主界面排行
        /// </summary>
        [Description("UI/Common/Prefab/Tx_prefab/ui30_get_record")]
        MysterBoxGetRecord = 84,
        /// <summary>
        /// 动态光
        /// </summary>
        [Description("UI/Common/Prefab/Tx_prefab/ui30_pick_glow")]
        MysterBoxGetGlow = 85,
        /// <summary>
        /// 背部机械
        /// </summary>
        [Description("UI/Common/Prefab/Tx_prefab/ui30_pick_ob")]
        MysterBoxGetOb = 86,
        /// <summary>
        /// 箱子地面光圈
        /// </summary>
        [Description("UI/Common/Prefab/Tx_prefab/ui30_pick_quan")]
        MysterBoxGetPick = 87,

        /// <summary>
        /// 神秘宝箱奇幻星云普通
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui_silver_xsth")]
        MysterBoxSilver = 88,
        /// <summary>
        /// 神秘宝箱奇幻星云金
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui_golden_xsth")]
        MysterBoxGold = 89,

        /// <summary>
        /// 充值界面背景泛光
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui16_cryatal_light")]
        PanelRechargeItemEffect = 90,

        /// <summary>
        /// 获得战斗界面符文借鉴luck筹码
        /// </summary>
        [Description("UI/Common/Prefab/Tx_prefab/ui27_reward_zdk")]
        PanelBattleCardRewardEffect = 91,

        /// <summary>
        /// 战斗结束详细数据英雄击杀排名前3
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui13_jinpai_clearing")]
        PanelBattleResultPersonalDataDeadItemGoldIconEffect = 110,
        /// <summary>
        /// 战斗结束详细数据英雄击杀排名前3
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui13_yinpai_clearing")]
        PanelBattleResultPersonalDataDeadItemSilverIconEffect = 111,
        /// <summary>
        /// 战斗结束详细数据英雄击杀排名前3
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui13_tongpai_clearing")]
        PanelBattleResultPersonalDataDeadItemCopperIconEffect = 112,

        /// <summary>
        /// 战斗结束详细数据击杀数排名前3
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui13_jinpai_01_clearing")]
        PanelBattleResultPersonalDataJishaItemGoldIconEffect = 113,
        /// <summary>
        /// 战斗结束详细数据击杀数排名前3
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui13_yinpai_01_clearing")]
        PanelBattleResultPersonalDataJishaItemSilverIconEffect = 114,
        /// <summary>
        /// 战斗结束详细数据击杀数排名前3
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui13_tongpai_01_clearing")]
        PanelBattleResultPersonalDataJishaItemCopperIconEffect = 115,

        /// <summary>
        /// 战斗结束详细数据承受伤害 排名前3
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui13_jinpai_04_clearing")]
        PanelBattleResultPersonalDataChengshouItemGoldIconEffect = 116,
        /// <summary>
        /// 战斗结束详细数据承受伤害 排名前3
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui13_yinpai_04_clearing")]
        PanelBattleResultPersonalDataChengshouItemSilverIconEffect = 117,
        /// <summary>
        /// 战斗结束详细数据承受伤害 排名前3
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui13_tongpai_04_clearing")]
        PanelBattleResultPersonalDataChengshouItemCopperIconEffect = 118,

        /// <summary>
        /// 战斗结束详细数据输出伤害排名前3
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui13_jinpai_02_clearing")]
        PanelBattleResultPersonalDataShanghaiItemGoldIconEffect = 119,
        /// <summary>
        /// 战斗结束详细数据输出伤害排名前3
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui13_yinpai_02_clearing")]
        PanelBattleResultPersonalDataShanghaiItemSilverIconEffect = 120,
        /// <summary>
        /// 战斗结束详细数据输出伤害排名前3
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui13_tongpai_02_clearing")]
        PanelBattleResultPersonalDataShanghaiItemCopperIconEffect = 121,

        /// <summary>
        /// 战斗结束详细数据治疗量排名前3
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui13_jinpai_03_clearing")]
        PanelBattleResultPersonalDataZhiliaoItemGoldIconEffect = 122,
        /// <summary>
        /// 战斗结束详细数据治疗量排名前3
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui13_yinpai_03_clearing")]
        PanelBattleResultPersonalDataZhiliaoItemSilverIconEffect = 123,
        /// <summary>
        /// 战斗结束详细数据治疗量排名前3
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui13_tongpai_03_clearing")]
        PanelBattleResultPersonalDataZhiliaoItemCopperIconEffect = 124,

        /// <summary>
        /// 对局消息我方play出现
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui_blue_jisha_chuxian_icon")]
        PanelBattleMyTeamKillNoteShowEffect = 130,
        /// <summary>
        /// 对局消息我方play消失
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui_blue_jisha_xiaoshi_icon")]
        PanelBattleMyTeamKillNoteHideEffect = 131,

        /// <summary>
        /// 对局消息敌方play出现
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui_red_jisha_chuxian_icon")]
        PanelBattleOhterTeamKillNoteShowEffect = 132,
        /// <summary>
        /// 对局消息敌方play消失
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui_red_jisha_xiaoshi_icon")]
        PanelBattleOhterTeamKillNoteHideEffect = 133,

        /// <summary>
        /// 击杀特效白色目标边框
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui_jisha_biaoji_icon")]
        PanelBattleKilledPlayerEffect = 134,

        /// <summary>
        /// 星星插旗子特效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui14_star_chuxian_hit")]
        PanelCompetitiveStarIconEffect = 107,

        /// <summary>
        /// Unlike its neighbours this member has no summary comment, but it does carry a path. Its
        /// number shows how far source order and numeric order part: 107 and 108 sit after 134,
        /// LuckyBoxRoatationEffect (27) sits before 16, and 100 to 106 follow 149. Before adding a
        /// member, check the new number against the whole list, not just nearby lines. C# accepts
        /// two members with the same value without complaint, and ToString would then return one
        /// name for both, so a name-based attribute lookup could reach the wrong path.
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui14_star_chuxian_hit02")]
        PanelCompetitiveAddStarEffect = 108,

        /// <summary>
        /// 星星插旗子特效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui14_star_xiaoshi_hit")]
        PanelCompetitiveDeleteStarEffect = 142,
        #region Norm exp loop effect
        /// <summary>
        /// The seven PanelCompetitiveDivitionEffect members hold the consecutive values 143 to 149,
        /// and their paths end in _01 to _07, so the member for an index n from 1 to 7 is
        /// (eUIEffectType)(142 + n). For n = 3 that gives 145, PanelCompetitiveDivitionEffect3,
        /// whose path ends in ui12_qualifying_03. The arithmetic holds only while the run stays
        /// unbroken. The #region lines around it group lines in the editor and change neither
        /// values nor attributes.
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui12_qualifying_01")]
        PanelCompetitiveDivitionEffect1 = 143,

        /// <summary>
        /// Within the run, each member's name suffix, its value minus 142 and its path suffix
        /// agree: here 2, 144 − 142 = 2, and _02. Keeping all three in step is what lets the number
        /// and the path be worked out from one another.
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui12_qualifying_02")]
        PanelCompetitiveDivitionEffect2 = 144,

        /// <summary>
        /// A further entry cannot simply take the next number: 150 already belongs to
        /// PanelBattleLowHpEffect. An eighth member would therefore need a value outside the run,
        /// and 142 + n would stop holding for it.
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui12_qualifying_03")]
        PanelCompetitiveDivitionEffect3 = 145,

        /// <summary>
        /// All seven paths share the ui_new_tx folder and the ui12_qualifying_ prefix and differ
        /// only in the two-digit suffix. A wrong suffix here therefore points at a neighbouring
        /// member's file rather than at a missing one.
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui12_qualifying_04")]
        PanelCompetitiveDivitionEffect4 = 146,

        [Description("UI/Common/Prefab/ui_new_tx/ui12_qualifying_05")]
        PanelCompetitiveDivitionEffect5 = 147,

        [Description("UI/Common/Prefab/ui_new_tx/ui12_qualifying_06")]
        PanelCompetitiveDivitionEffect6 = 148,

        /// <summary>
        /// Last of the run at 149, which is 142 + 7. The next member in the source,
        /// PanelCompetitiveSeasonRewardEffect, drops back to 100.
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui12_qualifying_07")]
        PanelCompetitiveDivitionEffect7 = 149,
        #endregion
        /// <summary>
        /// 币赛赛季结束达到钻石以上获得礼品下的特效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui12_qualifying_light")]
        PanelCompetitiveSeasonRewardEffect = 100,

        /// <summary>
        /// 币赛赛季结束达到钻石以上获得礼品下的特效背景灯
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui12_qualifying_background")]
        PanelCompetitiveBackEffect = 106,

        /// <summary>
        /// 币赛上周排名界面特效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui23_ranked")]
        PanelCompetitiveLeveUpViewLastRankEffect = 101,

        /// <summary>
        /// 币赛晋级界面特效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui23_levelup")]
        PanelCompetitiveLevelUpViewUpgradeEffect = 102,

        /// <summary>
        /// 币赛晋级界面特效背景光效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui23_levelup_bg")]
        PanelCompetitiveLevelUpViewUpgradeBgEffect = 103,

        /// <summary>
        /// 币赛晋级界面特效待继续进行币赛粒子
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui23_remain")]
        PanelCompetitiveLevelUpViewRemainEffect = 104,

        /// <summary>
        /// 币赛晋级界面特效待继续进行币赛粒子
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui23_record")]
        PanelCompetitiveRewardsEffect = 105,


        /// <summary>
        /// 血量变化特效红闪
        /// </summary>
        [Description("Skill/Public/Prefab/add_jx_prompt_h")]
        PanelBattleLowHpEffect = 150,
        /// <summary>
        /// 血量变化特效绿闪
        /// </summary>
        [Description("Skill/Public/Prefab/off_jx_prompt_h")]
        PanelBattleAddHpEffect = 151,

        /// <summary>
        /// 技能按钮UI特效 通用
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui_skill_icon_01")]
        PanelSkillBtnCommonEffect = 160,

        /// <summary>
        /// 技能按钮UI特效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui_skill_icon_02")]
        PanelSkillBtnEffect = 161,

        /// <summary>
        /// 战斗界面中点击界面特效
        /// </summary>
        [Description("UI/Common/Prefab/Tx_prefab/ui_dianjitx")]
        ClickScreenEffect =180,

        /// <summary>
        /// 冷却特效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui22_lengque_skillicon")]
        UltimateCdEffect = 181,

        /// <summary>
        /// 分享界面右半部分特效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui20_fenxiang_01")]
        UIBattleResultMVPShareEffect = 190,

        /// <summary>
        /// 分享界面标题光特效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui20_fenxiang_02")]
        UIBattleResultMVPShareBeginEffect = 191,

        /// <summary>
        /// 赛琳娜不可见特效
        /// </summary>
        [Description("Skill/Seris/skill03_aycx/Prefab/dm_skill03_seris_h")]
        SerisHideEffect = 192,

        /// <summary>
        /// 天赋学习按钮特效
        /// </summary>
        [Description("UI/Common/Prefab/Tx_prefab/ui_talent")]
        UIEffectLearnTalentBtn = 202,
        /// <summary>
        /// 天赋学习风格特效
        /// </summary>
        [Description("UI/Common/Prefab/Tx_prefab/ui_talent_liuguang")]
        UIEffectLearnTalentIcon = 203,

        /// <summary>
        /// 购买符文礼包Tip背景框特效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui26_reward_bg_loop")]
        UIBuyRuneGiftTipBgEffect = 210,
        /// <summary>
        /// 高阶符文限定
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui26_reward_maxlv")]
        UIHigherOrderRuneEffect = 211,
        /// <summary>
        /// 购买符文礼包中最外面那个界面背景特效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui26_treasurebox_bg_loop")]
        UIRuneGiftBgEffect = 212,
        /// <summary>
        /// 低级符文礼包开启特效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui26_treasurebox_open")]
        UINormalRuneGiftOpenEffect = 213,
        /// <summary>
        /// 高级级符文礼包开启特效
        /// </summary>
        [Description("UI/Common/Prefab/ui_new_tx/ui26_treasurebox_open_sp")]
        UIHigherOrderRuneGiftOpenEffect = 214,


        /// <summary>
        /// 国王模式选择召唤师冻结特效
        /// </summary>
        [Description("UI/Common/Prefab/Tx_prefab/ui29_electKing_str")]
        KingSelectEffectStr = 215,

        /// <summary>
        /// 国王模式选择召唤师冻结特效
        /// </summary>
        [Description("UI/Common/Prefab/Tx_prefab/ui29_electKing_flo")]
        KingSelectEffectFlo = 216,

        /// <summary>
        /// 国王模式选择召唤师冻结特效命中
        /// </summary>
        [Description("UI/Common/Prefab/Tx_prefab/ui29_electKing_hit")]
        KingSelectEffectHit = 217,

        /// <summary>
        /// 玩家在国王模式下死亡掉落
        /// </summary>
        [Description("UI/Common/Prefab/Tx_prefab/king_mode_death_blue")]
        KingModeDeathBlue = 218,

        /// <summary>
        /// 玩家在国王模式下死亡掉落
        /// </summary>
        [Description("UI/Common/Prefab/Tx_prefab/king_mode_death_red")]
        KingModeDeathRed = 219,

        // Effects the screens name whose prefab path is not known: they have no Description, so
        // nothing loads for them.
        BoxGold = 220,
        /// <summary>
        /// BoxGold (220) and BoxSilver (221) are separate members from BoxGoldEffect (9) and
        /// BoxSilverEffect (10), which do carry paths. Choosing one name for the other changes both
        /// the number stored and whether a path can be found. Reflection on these fields returns an
        /// empty attribute array, and GetCustomAttribute returns null.
        /// </summary>
        BoxSilver = 221,
        /// <summary>
        /// BoxDrawItemEffect01 and BoxDrawItemEffect02 (222, 223) extend the name of
        /// BoxDrawItemEffect (14) but share neither its number nor its path; the suffixes are part
        /// of the names, not offsets from 14.
        /// </summary>
        BoxDrawItemEffect01 = 222,
        BoxDrawItemEffect02 = 223,
        /// <summary>
        /// Separate from RuneOpenEffext (24) and RuneSuperOpenEffext (23), and only those two have
        /// a path. The spelling Effext is part of all three names, so a lookup by name must use it
        /// as written.
        /// </summary>
        RuneOpenEffextLegend = 224,
        /// <summary>
        /// KingModeEnd1 to KingModeEnd3 take the consecutive values 225 to 227, so the member for n
        /// from 1 to 3 is 224 + n; for n = 2 that is 226, KingModeEnd2. Like the rest of this
        /// block, none of them has a path.
        /// </summary>
        KingModeEnd1 = 225,
        KingModeEnd2 = 226,
        KingModeEnd3 = 227,
        /// <summary>
        /// Images_Rune_LvUp (228) and Images_Rune_SuperLvUp (229) stand apart from RuneLevelUp (16)
        /// and SuperRuneLevelUp (17). Their underscores are part of the names, and Enum.Parse
        /// compares names case-sensitively by default, so a string must match them exactly to
        /// produce these values.
        /// </summary>
        Images_Rune_LvUp = 228,
        Images_Rune_SuperLvUp = 229,
        /// <summary>
        /// CompetitiveDevition1 holds 230, the highest value in the enum. It is distinct from
        /// PanelCompetitiveDivitionEffect1 (143), which carries a path. A new member placed after
        /// it can take 231 without collision. Taking a number from one of the gaps, such as 18 or
        /// 19, means first checking that no other member already uses it. The trailing comma after
        /// this member is legal C#.
        /// </summary>
        CompetitiveDevition1 = 230,
    }
}
