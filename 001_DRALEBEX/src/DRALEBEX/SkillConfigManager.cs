/*
 * Maps integer skill IDs to per-skill setup routines. Public constants give every ID a name,
 * grouped by hero. InitSkillLogic switches on an ID and calls the matching class's static
 * InitSkillLogic with the same ID, slot index and status object. Each routine configures the given
 * KSkillStatusInfo by setting a UI type and adding input-driven actions under that ID and index.
 * Two routines, SkyeAnShaShouNu and SkyeJuDuJianShi, are defined after the manager: the first
 * registers one shot action that starts enabled, and the second registers a press, drag, cancel
 * and release chain in which only the press starts enabled.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// Static, so it holds no instance state; the constants are compile-time values and the single
    /// method reads only its arguments. Because these are public const fields, any other assembly
    /// that refers to them copies the number in when it is compiled, so changing a value here also
    /// requires rebuilding those callers.
    /// </summary>
    public static class SkillConfigManager
    {
        #region Evie
        /// <summary>
        /// 艾薇 - 冰障
        /// </summary>
        public const int EVIE_BINGZHANG = 1;
        /// <summary>
        /// 艾薇 - 冰块
        /// </summary>
        public const int EVIE_BINGKUAI = 2;
        /// <summary>
        /// 艾薇 - 奇菲樱花
        /// </summary>
        public const int EVIE_QIFEI = 3;
        /// <summary>
        /// 艾薇 - 闪烁
        /// </summary>
        public const int EVIE_SHANSHUO = 4;
        /// <summary>
        /// 艾薇 - 闪烁(卡牌)
        /// </summary>
        public const int EVIE_CARD_SHANSHUO = 200001;
        /// <summary>
        /// 艾薇 - 冰风暴
        /// </summary>
        public const int EVIE_BINGFENGBAO = 5;
        #endregion

        #region Fernado
        /// <summary>
        /// 菲尔南多 火焰珊瑚
        /// </summary>
        public const int FERNADO_HYCM = 6;
        /// <summary>
        /// 菲尔南多 护盾
        /// </summary>
        public const int FERNADO_HUDUN = 7;
        /// <summary>
        /// 菲尔南多 火球
        /// </summary>
        public const int FERNADO_HUOQIU = 8;
        /// <summary>
        /// 菲尔南多 冲击
        /// </summary>
        public const int FERNADO_CHONGJI = 9;
        /// <summary>
        /// 菲尔南多 拟态
        /// </summary>
        public const int FERNADO_BUXIU = 10;
        #endregion

        #region Viktor
        /// <summary>
        /// 维克托 扫射
        /// </summary>
        public const int VIKTOR_SAOSHE = 11;
        /// <summary>
        /// 维克托 寄枪瞄准器
        /// </summary>
        public const int VIKTOR_JIQIANGMIAOZHUNQI = 12;
        /// <summary>
        /// 维克托 手雷
        /// </summary>
        public const int VIKTOR_SHOULEI = 13;
        /// <summary>
        /// 维克托 冲刺
        /// </summary>
        public const int VIKTOR_CHONGCI = 14;
        /// <summary>
        /// 维克托 支援
        /// </summary>
        public const int VIKTOR_ZHIYUAN = 15;
        #endregion

        #region Grogh
        /// <summary>
        /// 格罗夫 雷电法杖
        /// </summary>
        public const int GROGH_1 = 16;
        /// <summary>
        /// 格罗夫 震荡冲击
        /// </summary>
        public const int GROGH_2 = 17;
        /// <summary>
        /// 格罗夫 土藤守卫
        /// </summary>
        public const int GROGH_3 = 18;
        /// <summary>
        /// 格罗夫 灵魂星奏
        /// </summary>
        public const int GROGH_4 = 19;
        /// <summary>
        /// 格罗夫 闪电风暴
        /// </summary>
        public const int GROGH_5 = 20;
        #endregion

        #region Androxus
        /// <summary>
        /// 安卓克萨斯 佐轮
        /// </summary>
        public const int ANDROXUS_ZUOLUN = 21;
        /// <summary>
        /// 安卓克萨斯 断罪
        /// </summary>
        public const int ANDROXUS_DUANZUI = 22;
        /// <summary>
        /// 安卓克萨斯 反射
        /// </summary>
        public const int ANDROXUS_FANSHE = 23;
        /// <summary>
        /// 安卓克萨斯 暗影步
        /// </summary>
        public const int ANDROXUS_ANYINGBU = 24;
        /// <summary>
        /// 安卓克萨斯 诅咒之闭
        /// </summary>
        public const int ANDROXUS_ZUZHOUZUOBI = 25;
        /// <summary>
        /// 安卓克萨斯 诅咒之闭2
        /// </summary>
        public const int ANDROXUS_ZUZHOUZUOBI2 = 200401;
        /// <summary>
        /// 安卓克萨斯 暗影步2
        /// </summary>
        public const int ANDROXUS_ANYINGBU2 = 200402;
        #endregion

        #region Bomb King
        /// <summary>
        /// 炸弹王 群体智能
        /// </summary>
        public const int BOMBKING_1 = 26;
        /// <summary>
        /// 炸弹王 濒死喷射
        /// </summary>
        public const int BOMBKING_2 = 27;
        /// <summary>
        /// 炸弹王 蓄能滚推
        /// </summary>
        public const int BOMBKING_3 = 28;
        /// <summary>
        /// 炸弹王 爆炸拍击
        /// </summary>
        public const int BOMBKING_4 = 29;
        /// <summary>
        /// 炸弹王 超级自爆
        /// </summary>
        public const int BOMBKING_5 = 30;
        #endregion

        #region Ying
        /// <summary>
        /// 映 幻影之镜
        /// </summary>
        public const int YING_HUANYINGZHIJING = 31;
        /// <summary>
        /// 映 影缝身
        /// </summary>
        public const int YING_YINGFENSHEN = 32;
        /// <summary>
        /// 映 镜像破碎
        /// </summary>
        public const int YING_JINGXIANGPOSUI = 33;
        /// <summary>
        /// 映 空间联结
        /// </summary>
        public const int YING_KONGJIANLIANJIE = 34;
        /// <summary>
        /// 映 幻影裂隙
        /// </summary>
        public const int YING_HUANYINGLIEXI = 35;
        /// <summary>
        /// 替身 - 治疗（钥匙）
        /// </summary>
        public const int YING_SUBSTITUTE_HEAL = 1003;
        /// <summary>
        /// 替身 - 爆炸（定时炸弹）
        /// </summary>
        public const int YING_SUBSTITUTE_EXPLOSION = 1004;
        #endregion

        #region Cassie
        /// <summary>
        /// 凯西 狩猎短弓
        /// </summary>
        public const int CASSIE_SHOULIEDUANGONG = 36;
        /// <summary>
        /// 凯西 拯助射击
        /// </summary>
        public const int CASSIE_QUZHUSHEJI = 37;
        /// <summary>
        /// 凯西 爆裂射击
        /// </summary>
        public const int CASSIE_BAOLIESHEJI = 38;
        /// <summary>
        /// 凯西 腾飞闪避
        /// </summary>
        public const int CASSIE_TENGFANSHANBI = 39;
        /// <summary>
        /// 凯西 猎影降临
        /// </summary>
        public const int CASSIE_LIEYINGJIANGLI = 40;
        /// <summary>
        /// 凯西 爆裂箭矢
        /// </summary>
        public const int CASSIE_BAOLIEJIANSHI = 200701;
        #endregion

        #region Barik
        /// <summary>
        /// Barik's IDs 41 to 45 follow Cassie's 36 to 40 with no gap. Every constant in this class
        /// is also used as a case label in InitSkillLogic, so each value must differ from all the
        /// others or the switch will not compile.
        /// </summary>
        public const int Barik_DAKOUJINGHUOQIANG = 41;
        public const int Barik_NENGLIANGYANTI = 42;
        public const int Barik_FANGYUPAOTAI = 43;
        public const int Barik_HUOJIANXUE = 44;
        public const int Barik_YIJIJIEBEI = 45;
        #endregion

        #region Mokoa
        /// <summary>
        /// Mokoa's five base IDs run 46 to 50; the sixth, declared just below, uses a six-digit
        /// value instead.
        /// </summary>
        public const int Mokoa_ZhanChuanJiaNongPao = 46;
        public const int Mokoa_ZhongXingChuanMao = 47;
        public const int Mokoa_JiaKeHuDun = 48;
        public const int Mokoa_XuanZhuanWaiKe = 49;
        public const int Mokoa_YuanGuZhiNu = 50;
        /// <summary>
        /// Mokoa_YuanGuZhiNu2 has its own case and its own class, MokoaYuanGuZhiNu2, so it does not
        /// reuse the setup of Mokoa_YuanGuZhiNu even though the names share a stem.
        /// </summary>
        public const int Mokoa_YuanGuZhiNu2 = 200901;
        #endregion

        #region Buck
        /// <summary>
        /// Buck's IDs 51 to 55 route to the numbered classes BuckSkill1 to BuckSkill5, in the same
        /// order as they are declared here.
        /// </summary>
        public const int Buck_SanDanJuPao = 51;
        public const int Buck_BuWangSheJi = 52;
        public const int Buck_JiRouQiangHua = 53;
        public const int Buck_YingYongTiaoYue = 54;
        public const int Buck_QianNengShiFang = 55;
        #endregion

        #region Skye
        /// <summary>
        /// Skye's IDs run 56 to 60; the setup classes for 56 and 57 are the two defined at the end
        /// of this file.
        /// </summary>
        public const int Skye_AnShaShouNu = 56;
        public const int Skye_JuDuJianShi = 57;
        public const int Skye_YanWuDan = 58;
        public const int Skye_YinShen = 59;
        public const int Skye_SiWangDaoShu = 60;
        #endregion

        #region Pip
        /// <summary>
        /// Pip's IDs 61 to 65 route to PipSkill1 through PipSkill5 in declaration order.
        /// </summary>
        public const int Pip_YaoShuiFaSheQi = 61;
        public const int Pip_BaoZhaYaoShui = 62;
        public const int Pip_ZhiLiaoYaoShui = 63;
        public const int Pip_QiangHuaYaoJi = 64;
        public const int Pip_XieEPeiFang = 65;
        #endregion

        #region Drogoz
        /// <summary>
        /// Drogoz has five base IDs, 66 to 70, plus the two six-digit extras declared below them.
        /// </summary>
        public const int Drogoz_HuoJianFaSheQi = 66;
        public const int Drogoz_LongDanPenTu = 67;
        public const int Drogoz_QiShe = 68;
        public const int Drogoz_TuiJin = 69;
        public const int Drogoz_HuiMieDaJi = 70;
        /// <summary>
        /// Drogoz_QiSheTiHuanPuGong and Drogoz_QiangHuaDaoDan route to DrogozSkill6 and
        /// DrogozSkill7, so the numbered class names continue past the five base skills.
        /// </summary>
        public const int Drogoz_QiSheTiHuanPuGong = 201401;
        public const int Drogoz_QiangHuaDaoDan = 201402;
        #endregion

        #region Kinessa
        /// <summary>
        /// Kinessa follows the same pattern as Drogoz. IDs 71 to 75 go to KinessaSkill1 through
        /// KinessaSkill5, and the two six-digit IDs go to KinessaSkill6 and KinessaSkill7.
        /// </summary>
        public const int Kinessa_NengLiangBuQiang = 71;
        public const int Kinessa_JuJiMoShi = 72;
        public const int Kinessa_YaZhiXianJing = 73;
        public const int Kinessa_ChuanSongZhuangZhi = 74;
        public const int Kinessa_LieShaShengYan = 75;
        /// <summary>
        /// Kinessa_JuJi and Kinessa_JuJi2 are separate case labels with separate classes, so the
        /// two can be changed independently.
        /// </summary>
        public const int Kinessa_JuJi = 201501;
        public const int Kinessa_JuJi2 = 201502;
        #endregion

        #region Maeve
        /// <summary>
        /// Maeve's IDs 76 to 80, plus 201601, each have a class named after the constant suffix;
        /// for example Maeve_LingRen routes to MaeveLingRen.
        /// </summary>
        public const int Maeve_LingRen = 76;
        public const int Maeve_FeiPu = 77;
        public const int Maeve_ShouLieZiTai = 78;
        public const int Maeve_JiuMingLingMao = 79;
        public const int Maeve_WuYeJiangLin = 80;
        public const int Maeve_DaoShan = 201601;
        #endregion

        #region Ruckus
        /// <summary>
        /// Ruckus's IDs 81 to 85 route to RuckusSkill1 through RuckusSkill5. No naming rule links a
        /// constant to its class; the link exists only in the case that pairs them.
        /// </summary>
        public const int Ruckus_ZhuanLunJiQaing = 81;
        public const int Ruckus_LiZiHuDun = 82;
        public const int Ruckus_TuJin = 83;
        public const int Ruckus_HuoJianFaSheQi = 84;
        public const int Ruckus_QiangPaoShengYan = 85;
        #endregion

        #region Lex
        /// <summary>
        /// Lex's IDs 86 to 90 each use a class named after the suffix; for example Lex_JueXing
        /// routes to LexJueXing.
        /// </summary>
        public const int Lex_MaGeNan = 86;
        public const int Lex_ZhuiBuDaoDi = 87;
        public const int Lex_ZhanDouHuaChan = 88;
        public const int Lex_ShenPan = 89;
        public const int Lex_JueXing = 90;
        #endregion

        #region Tyra
        /// <summary>
        /// Tyra's IDs 91 to 95 map to TyraSkill1 through TyraSkill5.
        /// </summary>
        public const int Tyra_ZiDongBuQiang = 91;
        public const int Tyra_LiuDanFaSheQi = 92;
        public const int Tyra_RanShaoPing = 93;
        public const int Tyra_LieRenYinJi = 94;
        public const int Tyra_HuoXianQiangGong = 95;
        /// <summary>
        /// Tyra_HuoXianQiangGong2 is 101901, a six-digit value whose leading digit is 1 rather than
        /// the 2 used by most extras. The switch matches it as a plain integer like any other
        /// value.
        /// </summary>
        public const int Tyra_HuoXianQiangGong2 = 101901;
        #endregion

        #region Grover
        /// <summary>
        /// Grover's IDs 96 to 100 map to GroverSkill1 through GroverSkill5.
        /// </summary>
        public const int Grover_FuChouZhiFu = 96;
        public const int Grover_ZhiCanTouZhi = 97;
        public const int Grover_ZhanFang = 98;
        public const int Grover_TengWan = 99;
        public const int Grover_FuSuZhiFeng = 100;
        #endregion

        #region Ash
        /// <summary>
        /// Ash's IDs 101 to 105 each use a class named after the constant suffix, with the Ash
        /// prefix.
        /// </summary>
        public const int Ash_BaoLieJiaNongPao = 101;
        public const int Ash_DongLiBaoDan = 102;
        public const int Ash_JianBuChongZhuang = 103;
        public const int Ash_GongChengHuDun = 104;
        public const int Ash_TongZhiXuanYan = 105;
        #endregion

        #region Terminus
        /// <summary>
        /// Terminus's IDs 106 to 110 map to TerminusSkill1 through TerminusSkill5. They are the
        /// last group declared without a comment on each constant.
        /// </summary>
        public const int Terminus_WangLingJuFu = 106;
        public const int Terminus_ZaiNanChongJi = 107;
        public const int Terminus_NengLiangHongXi = 108;
        public const int Terminus_FenSuiDaJi = 109;
        public const int Terminus_FuHuo = 110;
        #endregion

        #region Zhin
        //连弩焰箭
        public const int Zhin_LianYuYanJian = 111;
        //反击
        public const int Zhin_FanJi = 112;
        //消散
        public const int Zhin_XiaoSan = 113;
        //烈焰旋风
        public const int Zhin_LieYanXuanFeng = 114;
        //野火连斩
        public const int Zhin_YeHuoLianZhan = 115;
        #endregion
        #region Maldamba
        //喷涂岩浆射
        public const int Maldamba_PenTuYanJingShe = 116;
        //回复之灵
        public const int Maldamba_HuiFuZhiLing = 117;
        //芜毒葫芦
        public const int Maldamba_WuDuHuLu = 118;
        //蛇形突进
        public const int Maldamba_SheXingTuJin = 119;
        //空居蛇灵
        public const int Maldamba_KongJuSheLing = 120;
        //回复之灵(卡牌)
        public const int Maldamba_HuiFuZhiLing_Card = 202301;
        #endregion
        #region Seris
        //灵魂法球
        public const int Seris_LingHunFaQiu = 121;
        //灵魂敷苏
        public const int Seris_LingHunFuSu = 122;
        //暗影穿行
        public const int Seris_AnYingChuanXing = 123;
        //聚魂灯
        public const int Seris_JuHunDeng = 125;
        #endregion
		#region Shalin
		//沙漠长弓
		public const int ShaLin_ShaMoChangGong = 126;
		//穿刺之箭
		public const int ShaLin_ChuanCiZhiJian = 127;
		//掣推
		public const int ShaLin_CheTui = 128;
		//热砂风暴
		public const int ShaLin_ReShaFengBao = 130;
        //穿刺之箭2
        public const int ShaLin_ChuanCiZhiJian_2 = 202501;
		#endregion

        #region Strix
        //半自动手枪
        public const int STRIX_SemiAutoPistol = 131;
        //爪隼步枪
        public const int STRIX_TalonRifle = 202701;
        //快速转换
        public const int STRIX_QuickSwitch = 132;
        //隐匿
        public const int STRIX_Stealth = 133;
        //闪光弹
        public const int STRIX_FlashBang = 134;
        #endregion

        #region Willo
		//蛮勇魔掌
		public const int Willo_ManShengMoZhang = 135;
		//枯委进取
		public const int Willo_KuWeiJinQu = 136;
		//振弛
		public const int Willo_ZhenChi = 137;
		//掷上云霄
		public const int Willo_ZhiShangYunXiao = 138;
        //空中轰炸
        public const int Willo_KongZhongHongZha = 202801;
        #endregion

        #region Inara
        //厌世之矛
        public const int INARA_YanshiZhiMao = 139;
        //大地守护
        public const int INARA_DaDiShouHu = 140;
        //石枪
        public const int INARA_ShiQiang = 141;
        //寒地之矛
        public const int INARA_HanDiZhiMao = 142;
        #endregion

        #region Tyran
        //冲锋枪
        public const int TYRAN_Submachine = 203001;
        //过载
        public const int TYRAN_OverLoad = 203002;
        //打击
        public const int TYRAN_Deliver = 203003;
        //真力量I
        public const int TYRAN_RealPower1 = 203004;
        //冲锋枪
        public const int TYRAN_Submachine2 = 203005;
        //真力量II
        public const int TYRAN_RealPower2 = 203006;
        #endregion

        #region HuaMuLan
        //投掷标枪
		public const int HUAMULAN_TouZhengBiaoQiang = 143;
		//速斧投谷丁
		public const int HUAMULAN_SuFuTouGuDing = 144;
		//申请入宴
		public const int HUAMULAN_ShenQingRuYan = 145;
		//白拉音枪
		public const int HUAMULAN_BaiLaYinQiang = 146;
        //枪出如龙-穿刺
        public const int HUAMULAN_QiangChuRuLongCC = 103101; 
        //枪出如龙-横扫
        public const int HUAMULAN_QiangChuRuLongHS = 103102; 
        //枪出如龙-突踢
        public const int HUAMULAN_QiangChuRuLongJT = 103103;
        #endregion

        //技能逻辑实例化
        static public void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            // Each case passes skillID, idx and status through unchanged, so a routine registers
            // its actions under the same ID that selected it; for example, skillID 56 reaches
            // SkyeAnShaShouNu.InitSkillLogic(56, idx, status). Every constant declared above has a
            // case. Any other ID falls to default and leaves status untouched without raising an
            // error.
            switch (skillID)
            {
                // Evie has six IDs: 1 to 5 and the six-digit EVIE_CARD_SHANSHUO. That ID sits
                // between the 4 and 5 cases here, as it does among the declarations. Case order
                // has no effect on which case matches.
                case EVIE_BINGZHANG:
                    EvieBingzhang.InitSkillLogic(skillID, idx, status);
                    break;
                // Every non-empty case body is the same one-line call to a different class. Adding
                // a skill therefore takes three things: a constant above, a case here, and a class
                // that exposes a static InitSkillLogic(int, int, KSkillStatusInfo).
                case EVIE_BINGKUAI:
                    EvieBingkuai.InitSkillLogic(skillID, idx, status);
                    break;
                case EVIE_QIFEI:
                    EvieQifei.InitSkillLogic(skillID, idx, status);
                    break;
                case EVIE_SHANSHUO:
                    EvieShanshuo.InitSkillLogic(skillID, idx, status);
                    break;
                // The six-digit ID routes to EvieCardShanshuo, a class separate from EvieShanshuo,
                // so changing one of these two setups leaves the other as it is.
                case EVIE_CARD_SHANSHUO:
                    EvieCardShanshuo.InitSkillLogic(skillID, idx, status);
                    break;
                case EVIE_BINGFENGBAO:
                    EvieBingfengbao.InitSkillLogic(skillID, idx, status);
                    break;
                // Fernado's five IDs, 6 to 10, each route to a class named with the Fernado prefix
                // and the suffix of its constant.
                case FERNADO_HYCM:
                    FernadoHYCM.InitSkillLogic(skillID, idx, status);
                    break;
                case FERNADO_HUDUN:
                    FernadoHudun.InitSkillLogic(skillID, idx, status);
                    break;
                case FERNADO_HUOQIU:
                    FernadoHuoqiu.InitSkillLogic(skillID, idx, status);
                    break;
                case FERNADO_CHONGJI:
                    FernadoChongji.InitSkillLogic(skillID, idx, status);
                    break;
                case FERNADO_BUXIU:
                    FernadoBuxiu.InitSkillLogic(skillID, idx, status);
                    break;
                // Viktor's IDs 11 to 15 route to classes that repeat the constant suffix in mixed
                // case, such as ViktorJiQiangMiaoZhunQi.
                case VIKTOR_SAOSHE:
                    ViktorSaoshe.InitSkillLogic(skillID, idx, status);
                    break;
                case VIKTOR_JIQIANGMIAOZHUNQI:
                    ViktorJiQiangMiaoZhunQi.InitSkillLogic(skillID, idx, status);
                    break;
                case VIKTOR_SHOULEI:
                    ViktorShoulei.InitSkillLogic(skillID, idx, status);
                    break;
                case VIKTOR_CHONGCI:
                    ViktorChongci.InitSkillLogic(skillID, idx, status);
                    break;
                case VIKTOR_ZHIYUAN:
                    ViktorZhiyuan.InitSkillLogic(skillID, idx, status);
                    break;
                // The Grogh constants are numbered GROGH_1 to GROGH_5, but their classes have
                // descriptive names. The link between each ID and its class exists only in these
                // case pairs.
                case GROGH_1:
                    GroghLeiDianFaZhang.InitSkillLogic(skillID, idx, status);
                    break;
                case GROGH_2:
                    GroghZhenDangChongJi.InitSkillLogic(skillID, idx, status);
                    break;
                case GROGH_3:
                    GroghTuTengShouWei.InitSkillLogic(skillID, idx, status);
                    break;
                case GROGH_4:
                    GroghLingHunXingZou.InitSkillLogic(skillID, idx, status);
                    break;
                case GROGH_5:
                    GroghShanDianFengBao.InitSkillLogic(skillID, idx, status);
                    break;
                case ANDROXUS_ZUOLUN:
                    AndroxusZuoLun.InitSkillLogic(skillID, idx, status);
                    break;
                case ANDROXUS_DUANZUI:
                    AndroxusDuanZui.InitSkillLogic(skillID, idx, status);
                    break;
                case ANDROXUS_FANSHE:
                    AndroxusFanShe.InitSkillLogic(skillID, idx, status);
                    break;
                case ANDROXUS_ANYINGBU:
                    AndroxusAnYingBu.InitSkillLogic(skillID, idx, status);
                    break;
                case ANDROXUS_ZUZHOUZUOBI:
                    AndroxusZuZhouZhiBi.InitSkillLogic(skillID, idx, status);
                    break;
                // The two Androxus extras, 200401 and 200402, each get their own class ending in 2
                // rather than reusing the base skill classes.
                case ANDROXUS_ZUZHOUZUOBI2:
                    AndroxusZuZhouZhiBi2.InitSkillLogic(skillID, idx, status);
                    break;
                case ANDROXUS_ANYINGBU2:
                    AndroxusAnYingBu2.InitSkillLogic(skillID, idx, status);
                    break;
                // Bomb King's IDs 26 to 30 map to BombKingSkill1 through BombKingSkill5 in order.
                case BOMBKING_1:
                    BombKingSkill1.InitSkillLogic(skillID, idx, status);
                    break;
                case BOMBKING_2:
                    BombKingSkill2.InitSkillLogic(skillID, idx, status);
                    break;
                case BOMBKING_3:
                    BombKingSkill3.InitSkillLogic(skillID, idx, status);
                    break;
                case BOMBKING_4:
                    BombKingSkill4.InitSkillLogic(skillID, idx, status);
                    break;
                case BOMBKING_5:
                    BombKingSkill5.InitSkillLogic(skillID, idx, status);
                    break;
                // The Ying classes carry no hero prefix (for example HuanYingZhiJing), so look
                // them up by class name rather than by hero name.
                case YING_HUANYINGZHIJING:
                    HuanYingZhiJing.InitSkillLogic(skillID, idx, status);
                    break;
                case YING_YINGFENSHEN:
                    YingFenShen.InitSkillLogic(skillID, idx, status);
                    break;
                case YING_JINGXIANGPOSUI:
                    JingXiangPoSui.InitSkillLogic(skillID, idx, status);
                    break;
                case YING_KONGJIANLIANJIE:
                    KongJianLianJie.InitSkillLogic(skillID, idx, status);
                    break;
                case YING_HUANYINGLIEXI:
                    HuanYingLieXi.InitSkillLogic(skillID, idx, status);
                    break;
                // No routine is called for YING_SUBSTITUTE_HEAL or YING_SUBSTITUTE_EXPLOSION, so
                // status gets no UI type and no actions from this method. The outcome is the same
                // as the default case, except that these two values are named case labels and
                // cannot be reused by another constant.
                case YING_SUBSTITUTE_HEAL:
                    break;
                case YING_SUBSTITUTE_EXPLOSION:
                    break;
                // Cassie's classes also carry no hero prefix. The six-digit CASSIE_BAOLIEJIANSHI,
                // 200701, routes to BaoLieJianShi.
                case CASSIE_SHOULIEDUANGONG:
                    ShouLieDuanGong.InitSkillLogic(skillID, idx, status);
                    break;
                case CASSIE_QUZHUSHEJI:
                    QuZhuSheJi.InitSkillLogic(skillID, idx, status);
                    break;
                case CASSIE_BAOLIESHEJI:
                    BaoLieSheJi.InitSkillLogic(skillID, idx, status);
                    break;
                case CASSIE_TENGFANSHANBI:
                    TengFanShanBi.InitSkillLogic(skillID, idx, status);
                    break;
                case CASSIE_LIEYINGJIANGLI:
                    LieYingJiangLin.InitSkillLogic(skillID, idx, status);
                    break;
                case CASSIE_BAOLIEJIANSHI:
                    BaoLieJianShi.InitSkillLogic(skillID, idx, status);
                    break;
                // Barik's constants use a mixed-case prefix but still route to the numbered
                // classes BarikSkill1 through BarikSkill5.
                case Barik_DAKOUJINGHUOQIANG:
                    BarikSkill1.InitSkillLogic(skillID, idx, status);
                    break;
                case Barik_NENGLIANGYANTI:
                    BarikSkill2.InitSkillLogic(skillID, idx, status);
                    break;
                case Barik_FANGYUPAOTAI:
                    BarikSkill3.InitSkillLogic(skillID, idx, status);
                    break;
                case Barik_HUOJIANXUE:
                    BarikSkill4.InitSkillLogic(skillID, idx, status);
                    break;
                case Barik_YIJIJIEBEI:
                    BarikSkill5.InitSkillLogic(skillID, idx, status);
                    break;
                // Mokoa's classes repeat each constant's suffix after the hero name. The six-digit
                // extra 200901 goes to its own class, MokoaYuanGuZhiNu2.
                case Mokoa_ZhanChuanJiaNongPao:
                    MokoaZhanChuanJiaNongPao.InitSkillLogic(skillID, idx, status);
                    break;
				case Mokoa_ZhongXingChuanMao:
					MokoaZhongXingChuanMao.InitSkillLogic (skillID, idx, status);
					break;
				case Mokoa_JiaKeHuDun:
					MokoaJiaKeHuDun.InitSkillLogic (skillID,idx,status);
					break;
				case Mokoa_XuanZhuanWaiKe:
					MokoaXuanZhuanWaiKe.InitSkillLogic (skillID, idx, status);
					break;
				case Mokoa_YuanGuZhiNu:
					MokoaYuanGuZhiNu.InitSkillLogic (skillID,idx,status);
					break;
                case Mokoa_YuanGuZhiNu2:
                    MokoaYuanGuZhiNu2.InitSkillLogic(skillID, idx, status);
                    break;
                case Buck_SanDanJuPao:
                    BuckSkill1.InitSkillLogic(skillID, idx, status);
                    break;
                case Buck_BuWangSheJi:
                    BuckSkill2.InitSkillLogic(skillID, idx, status);
                    break;
                case Buck_JiRouQiangHua:
                    BuckSkill3.InitSkillLogic(skillID, idx, status);
                    break;
                case Buck_YingYongTiaoYue:
                    BuckSkill4.InitSkillLogic(skillID, idx, status);
                    break;
                case Buck_QianNengShiFang:
                    BuckSkill5.InitSkillLogic(skillID, idx, status);
                    break;
                case Skye_AnShaShouNu:
                    SkyeAnShaShouNu.InitSkillLogic(skillID, idx, status);
                    break;
                case Skye_JuDuJianShi:
                    SkyeJuDuJianShi.InitSkillLogic(skillID, idx, status);
                    break;
                case Skye_YanWuDan:
                    SkyeYanWuDan.InitSkillLogic(skillID, idx, status);
                    break;
                case Skye_YinShen:
                    SkyeYinShen.InitSkillLogic(skillID, idx, status);
                    break;
                case Skye_SiWangDaoShu:
                    SkyeSiWangDaoShu.InitSkillLogic(skillID, idx, status);
                    break;
                case Pip_YaoShuiFaSheQi:
                    PipSkill1.InitSkillLogic(skillID, idx, status);
                    break;
                case Pip_BaoZhaYaoShui:
                    PipSkill2.InitSkillLogic(skillID, idx, status);
                    break;
                case Pip_ZhiLiaoYaoShui:
                    PipSkill3.InitSkillLogic(skillID, idx, status);
                    break;
                case Pip_QiangHuaYaoJi:
                    PipSkill4.InitSkillLogic(skillID, idx, status);
                    break;
                case Pip_XieEPeiFang:
                    PipSkill5.InitSkillLogic(skillID, idx, status);
                    break;
                case Drogoz_HuoJianFaSheQi:
                    DrogozSkill1.InitSkillLogic(skillID, idx, status);
                    break;
                case Drogoz_LongDanPenTu:
                    DrogozSkill2.InitSkillLogic(skillID, idx, status);
                    break;
                case Drogoz_QiShe:
                    DrogozSkill3.InitSkillLogic(skillID, idx, status);
                    break;
                case Drogoz_TuiJin:
                    DrogozSkill4.InitSkillLogic(skillID, idx, status);
                    break;
                case Drogoz_HuiMieDaJi:
                    DrogozSkill5.InitSkillLogic(skillID, idx, status);
                    break;
                // DrogozSkill6 and DrogozSkill7 serve the six-digit IDs 201401 and 201402.
                case Drogoz_QiSheTiHuanPuGong:
                    DrogozSkill6.InitSkillLogic(skillID, idx, status);
                    break;
                case Drogoz_QiangHuaDaoDan:
                    DrogozSkill7.InitSkillLogic(skillID, idx, status);
                    break;
                case Kinessa_NengLiangBuQiang:
                    KinessaSkill1.InitSkillLogic(skillID, idx, status);
                    break;
                case Kinessa_JuJiMoShi:
                    KinessaSkill2.InitSkillLogic(skillID, idx, status);
                    break;
                case Kinessa_YaZhiXianJing:
                    KinessaSkill3.InitSkillLogic(skillID, idx, status);
                    break;
                case Kinessa_ChuanSongZhuangZhi:
                    KinessaSkill4.InitSkillLogic(skillID, idx, status);
                    break;
                case Kinessa_LieShaShengYan:
                    KinessaSkill5.InitSkillLogic(skillID, idx, status);
                    break;
                // KinessaSkill6 and KinessaSkill7 serve 201501 and 201502.
                case Kinessa_JuJi:
                    KinessaSkill6.InitSkillLogic(skillID, idx, status);
                    break;
                case Kinessa_JuJi2:
                    KinessaSkill7.InitSkillLogic(skillID, idx, status);
                    break;
                case Maeve_LingRen:
                    MaeveLingRen.InitSkillLogic(skillID, idx, status);
                    break;
                case Maeve_FeiPu:
                    MaeveFeiPu.InitSkillLogic(skillID, idx, status);
                    break;
                case Maeve_ShouLieZiTai:
                    MaeveShouLieZiTai.InitSkillLogic(skillID, idx, status);
                    break;
                case Maeve_JiuMingLingMao:
                    MaeveJiuMingLingMao.InitSkillLogic(skillID, idx, status);
                    break;
                case Maeve_WuYeJiangLin:
                    MaeveWuYeJiangLin.InitSkillLogic(skillID, idx, status);
                    break;
                case Maeve_DaoShan:
                    MaeveDaoShan.InitSkillLogic(skillID, idx, status);
                    break;
                case Ruckus_ZhuanLunJiQaing:
                    RuckusSkill1.InitSkillLogic(skillID, idx, status);
                    break;
                case Ruckus_LiZiHuDun:
                    RuckusSkill2.InitSkillLogic(skillID, idx, status);
                    break;
                case Ruckus_TuJin:
                    RuckusSkill3.InitSkillLogic(skillID, idx, status);
                    break;
                case Ruckus_HuoJianFaSheQi:
                    RuckusSkill4.InitSkillLogic(skillID, idx, status);
                    break;
                case Ruckus_QiangPaoShengYan:
                    RuckusSkill5.InitSkillLogic(skillID, idx, status);
                    break;
                case Lex_MaGeNan:
                    LexMaGeNan.InitSkillLogic(skillID, idx, status);
                    break;
                case Lex_ZhuiBuDaoDi:
                    LexZhuiBuDaoDi.InitSkillLogic(skillID, idx, status);
                    break;
                case Lex_ZhanDouHuaChan:
                    LexZhanDouHuaChan.InitSkillLogic(skillID, idx, status);
                    break;
                case Lex_ShenPan:
                    LexShenPan.InitSkillLogic(skillID, idx, status);
                    break;
                case Lex_JueXing:
                    LexJueXing.InitSkillLogic(skillID, idx, status);
                    break;
                case Tyra_ZiDongBuQiang:
                    TyraSkill1.InitSkillLogic(skillID, idx, status);
                    break;
                case Tyra_LiuDanFaSheQi:
                    TyraSkill2.InitSkillLogic(skillID, idx, status);
                    break;
                case Tyra_RanShaoPing:
                    TyraSkill3.InitSkillLogic(skillID, idx, status);
                    break;
                case Tyra_LieRenYinJi:
                    TyraSkill4.InitSkillLogic(skillID, idx, status);
                    break;
                case Tyra_HuoXianQiangGong:
                    TyraSkill5.InitSkillLogic(skillID, idx, status);
                    break;
                // The 101901 ID routes to TyraSkill6, continuing Tyra's numbered classes.
                case Tyra_HuoXianQiangGong2:
                    TyraSkill6.InitSkillLogic(skillID, idx, status);
                    break;
                case Grover_FuChouZhiFu:
                    GroverSkill1.InitSkillLogic(skillID, idx, status);
                    break;
                case Grover_ZhiCanTouZhi:
                    GroverSkill2.InitSkillLogic(skillID, idx, status);
                    break;
                case Grover_ZhanFang:
                    GroverSkill3.InitSkillLogic(skillID, idx, status);
                    break;
                case Grover_TengWan:
                    GroverSkill4.InitSkillLogic(skillID, idx, status);
                    break;
                case Grover_FuSuZhiFeng:
                    GroverSkill5.InitSkillLogic(skillID, idx, status);
                    break;
                case Ash_BaoLieJiaNongPao:
                    AshBaoLieJiaNongPao.InitSkillLogic(skillID, idx, status);
                    break;
                case Ash_DongLiBaoDan:
                    AshDongLiBaoDan.InitSkillLogic(skillID, idx, status);
                    break;
                case Ash_JianBuChongZhuang:
                    AshJianBuChongZhuang.InitSkillLogic(skillID, idx, status);
                    break;
                case Ash_GongChengHuDun:
                    AshGongChengHuDun.InitSkillLogic(skillID, idx, status);
                    break;
                case Ash_TongZhiXuanYan:
                    AshTongZhiXuanYan.InitSkillLogic(skillID, idx, status);
                    break;
                case Terminus_WangLingJuFu:
                    TerminusSkill1.InitSkillLogic(skillID, idx, status);
                    break;
                case Terminus_ZaiNanChongJi:
                    TerminusSkill2.InitSkillLogic(skillID, idx, status);
                    break;
                case Terminus_NengLiangHongXi:
                    TerminusSkill3.InitSkillLogic(skillID, idx, status);
                    break;
                case Terminus_FenSuiDaJi:
                    TerminusSkill4.InitSkillLogic(skillID, idx, status);
                    break;
                case Terminus_FuHuo:
                    TerminusSkill5.InitSkillLogic(skillID, idx, status);
                    break;
                //连弩焰箭
                case Zhin_LianYuYanJian:
                    {
                        // The braces around this case body and the later ones only open a scope.
                        // No locals are declared in them, so these cases behave exactly like the
                        // unbraced cases above.
                        ZhinSkill_LianYuYanJian.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                //反击
                case Zhin_FanJi:
                    {
                        ZhinSkill_FanJi.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                //消散
                case Zhin_XiaoSan:
                    {
                        ZhinSkill_XiaoSan.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                //烈焰旋风
                case Zhin_LieYanXuanFeng:
                    {
                        ZhinSkill_LieYanXuanFeng.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                //野火连斩
                case Zhin_YeHuoLianZhan:
                    {
                        ZhinSkill_YeHuoLianZhan.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                //喷涂岩浆射
                case Maldamba_PenTuYanJingShe:
                    {
                        MaldambaSkill_PenTuYanJingShe.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                //回复之灵
                case Maldamba_HuiFuZhiLing:
                    {
                        MaldambaSkill_HuiFuZhiLing.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                //芜毒葫芦
                case Maldamba_WuDuHuLu:
                    {
                        MaldambaSkill_WuDuHuLu.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                //蛇形突进
                case Maldamba_SheXingTuJin:
                    {
                        MaldambaSkill_SheXingTuJin.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                //空居蛇灵
                case Maldamba_KongJuSheLing:
                    {
                        MaldambaSkill_KongJuSheLing.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                //回复之灵(卡牌)
                case Maldamba_HuiFuZhiLing_Card:
                    {
                        // The card variant, 202301, routes to MaldambaSkill_HuiFuZhiLing_Card, a
                        // class distinct from the one for 117.
                        MaldambaSkill_HuiFuZhiLing_Card.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                //灵魂法球
                case Seris_LingHunFaQiu:
                    {
                        // Seris's four cases use 121, 122, 123 and 125. Each routes to a
                        // SerisSkill_ class named after the constant suffix.
                        SerisSkill_LingHunFaQiu.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                //灵魂敷苏
                case Seris_LingHunFuSu:
                    {
                        SerisSkill_LingHunFuSu.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                //暗影穿行
                case Seris_AnYingChuanXing:
                    {
                        SerisSkill_AnYingChuanXing.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                //聚魂灯
                case Seris_JuHunDeng:
                    {
                        SerisSkill_JuHunDeng.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                //沙漠长弓
                case ShaLin_ShaMoChangGong:
                    {
                        // ShaLin's base IDs are 126, 127, 128 and 130. Its six-digit extra,
                        // 202501, routes to ShaLinSkill_ChuanCiZhiJian_2.
                        ShaLinSkill_ShaMoChangGong.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                //穿刺之箭
                case ShaLin_ChuanCiZhiJian:
                    {
                        ShaLinSkill_ChuanCiZhiJian.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                //掣推
                case ShaLin_CheTui:
                    {
                        ShaLinSkill_CheTui.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                //热砂风暴
                case ShaLin_ReShaFengBao:
                    {
                        ShaLinSkill_ReShaFengBao.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                //穿刺之箭_2
                case ShaLin_ChuanCiZhiJian_2:
                    {
                        ShaLinSkill_ChuanCiZhiJian_2.InitSkillLogic(skillID, idx, status);
                        break;
                    }

                //半自动手枪
                case STRIX_SemiAutoPistol:
                    {
                        // Strix's six-digit STRIX_TalonRifle, 202701, is declared and handled
                        // among its base IDs 131 to 134. The Strix class names reuse the English
                        // suffixes of the constants.
                        StrixSemiAutoPistol.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                case STRIX_TalonRifle:
                    {
                        StrixTalonRifle.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                //快速转换
                case STRIX_QuickSwitch:
                    {
                        StrixQuickSwitch.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                //隐匿
                case STRIX_Stealth:
                    {
                        StrixStealth.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                //闪光弹
                case STRIX_FlashBang:
                    {
                        StrixFlashBang.InitSkillLogic(skillID, idx, status);
                        break;
                    }

                //蛮勇魔掌
                case Willo_ManShengMoZhang:
                    {
                        // Willo's base IDs 135 to 138 and the extra 202801 each have their own
                        // Willo-prefixed class.
                        WilloManShengMoZhang.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                //枯委进取
                case Willo_KuWeiJinQu:
                    {
                        WilloKuWeiJinQu.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                //振弛
                case Willo_ZhenChi:
                    {
                        WilloZhenChi.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                //掷上云霄
                case Willo_ZhiShangYunXiao:
                    {
                        WilloZhiShangYunXiao.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                //空中轰炸
                case Willo_KongZhongHongZha:
                    {
                        WilloKongZhongHongZha.InitSkillLogic(skillID, idx, status);
                        break;
                    }

                //厌世之矛
                case INARA_YanshiZhiMao:
                    {
                        // Inara's IDs 139 to 142 route to classes prefixed Inara, while the
                        // constants use the upper-case prefix INARA.
                        InaraYanShiZhiMao.InitSkillLogic(skillID, idx, status);
                        break;
                    }

                //大地守护
                case INARA_DaDiShouHu:
                    {
                        InaraDaDiShouHu.InitSkillLogic(skillID, idx, status);
                        break;
                    }

                //石枪
                case INARA_ShiQiang:
                    {
                        InaraShiQiang.InitSkillLogic(skillID, idx, status);
                        break;
                    }

                //寒地之矛
                case INARA_HanDiZhiMao:
                    {
                        InaraHandiZhiMao.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                #region Tyran
                // The region directive inside the switch only groups lines in an editor; the
                // compiler ignores it, so it has no effect on matching. Tyran has no small base
                // ID: all six of its values lie between 203001 and 203006.
                case TYRAN_Submachine:
                    {
                        TyranSubmachine.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                case TYRAN_OverLoad:
                    {
                        TyranOverLoad.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                case TYRAN_Deliver:
                    {
                        TyranDeliver.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                case TYRAN_RealPower1:
                    {
                        TyranRealPower1.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                // RealPower2 (203006) is tested before Submachine2 (203005), the reverse of their
                // declaration order. Case labels are constants, so the order of the cases does not
                // change which one matches.
                case TYRAN_RealPower2:
                    {
                        TyranRealPower2.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                case TYRAN_Submachine2:
                    {
                        TyranSubmachine2.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                #endregion

                //投掷标枪
                case HUAMULAN_TouZhengBiaoQiang:
                    {
                        // HuaMuLan's base IDs 143 to 146 come after Tyran in the switch even
                        // though their values are smaller; again, case order does not affect
                        // matching.
                        HuaMuLanTouZhengBiaoQiang.InitSkillLogic(skillID, idx, status);
                        break;
                    }

                //速斧投谷丁
                case HUAMULAN_SuFuTouGuDing:
                    {
                        HuaMuLanSuFuTouGuDing.InitSkillLogic(skillID, idx, status);
                        break;
                    }

                //申请入宴
                case HUAMULAN_ShenQingRuYan:
                    {
                        HuaMuLanShenQingRuYan.InitSkillLogic(skillID, idx, status);
                        break;
                    }

                //白拉音枪
                case HUAMULAN_BaiLaYinQiang:
                    {
                        HuaMuLanBaiLaYinQiang.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                // The three 1031xx IDs route to three distinct classes, whose suffixes CC, HS and
                // JT are copied from the constant names.
                case HUAMULAN_QiangChuRuLongCC:
                    {
                        HuaMuLanQiangChuRuLongCC.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                case HUAMULAN_QiangChuRuLongHS:
                    {
                        HuaMuLanQiangChuRuLongHS.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                case HUAMULAN_QiangChuRuLongJT:
                    {
                        HuaMuLanQiangChuRuLongJT.InitSkillLogic(skillID, idx, status);
                        break;
                    }
                // Reached by any ID without a case, including zero and negative numbers. Status is
                // left as it was, so a caller cannot tell from this method alone whether an ID was
                // recognised.
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Selected by Skye_AnShaShouNu (56) in the switch above. It sets the Active UI type and
    /// registers a single KSkPointUpShoot action whose shot handler resets the skill state after
    /// firing.
    /// </summary>
    public class SkyeAnShaShouNu
    {
        static Action<KBaseSkillAction, CmdSkillCtrl> mHitHandler;

        /// <summary>
        /// skillID and idx are only passed on to status as keys. They must already identify the
        /// slot the caller wants configured, since nothing here checks them.
        /// </summary>
        static public void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            // This routine uses the Active UI type, whereas SkyeJuDuJianShi uses SelectDir. The UI
            // type is set before any action is added.
            status.SetSkillUiType(skillID, SkillStatusUIType.Active);

            // 上滑开枪
            KSkPointUpShoot point_act = new KSkPointUpShoot();
            // AddAction receives the action before its handler and Active flag are filled in. The
            // rest of its setup is done afterwards through the point_act reference.
            status.AddAction(skillID, idx, point_act);

            var triggers = point_act.mTriggerList;
            // A new list is built on every call, so each configured status is given its own list
            // object rather than one shared across calls.
            var list = new List<int>();
            list.Add(59);

            // KDirShoot.Make gets the same first five arguments as the release action in
            // SkyeJuDuJianShi. The only difference is the last argument: this call passes the list
            // built above, where that one passes null.
            var comUpShoot = KDirShoot.Make(1001, false, true, true, true, list);
            // The handler is assigned after Make returns. It ignores cmd and calls ResetState on
            // the skill info of whichever action fired, so it captures no local state from this
            // method.
            comUpShoot.mHandler = (act, cmd) => {
                //收起技能清理状态
                act.mSkillInfo.ResetState();
            };

            // 点击释放技能
            point_act.mComHandler = comUpShoot;
            // This is the only action registered for the skill, and it starts enabled, so the
            // skill responds to input as soon as setup finishes.
            point_act.Active = true;
        }
    }

    /// <summary>
    /// Builds a four-step input chain for one skill: press, drag, cancel and release actions, all
    /// added under the same skillID and idx. Only the press action is enabled when setup ends.
    /// </summary>
    public class SkyeJuDuJianShi
    {
        static Action<KBaseSkillAction, CmdSkillCtrl> mHitHandler;

        static public void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            // The UI type is SelectDir here, and the press and drag actions below are given the
            // direction handlers KCommonCalDir and KCommonSetDir.
            status.SetSkillUiType(skillID, SkillStatusUIType.SelectDir);

            // triggers is reused for each action's trigger list in turn, so each block below must
            // reassign it before editing it.
            SkillTriggerList triggers = null;

            // 按下开始拖动
            KSkPointDownShoot point_act = new KSkPointDownShoot();
            status.AddAction(skillID, idx, point_act);
            // This reads point_act's own trigger list, so the Active and Deactive calls that
            // follow change only the press action.
            triggers = point_act.mTriggerList;
            //点击
            triggers.Active(SkillTriggerList.TRIGGER_POINT, SkillTriggerList.STATE_FIRING);
            // For TRIGGER_POINT, three states go through Active and STATE_FIRE_UI goes through
            // Deactive. The drag action repeats this split for TRIGGER_CONTINUOUS, and the cancel
            // and release actions use the opposite split.
            triggers.Deactive(SkillTriggerList.TRIGGER_POINT, SkillTriggerList.STATE_FIRE_UI);
            //点击松开
            triggers.Active(SkillTriggerList.TRIGGER_POINT, SkillTriggerList.STATE_SETTING_DIR);
            //取消拖动
            triggers.Active(SkillTriggerList.TRIGGER_POINT, SkillTriggerList.STATE_CANCELING);

            // KCommonCalDir.Make supplies the press action's completion handler. The drag action
            // does not share it; it gets its own KCommonSetDir handler.
            point_act.mComHandler = KCommonCalDir.Make();
            // The press action is the entry point of the chain and the only one enabled here.
            point_act.Active = true;


            //拖
            KSkContinueShoot dragAction = new KSkContinueShoot();
            status.AddAction(skillID, idx, dragAction);
            // triggers now refers to the drag action's list, so the four calls below do not touch
            // the press action's list.
            triggers = dragAction.mTriggerList;
            // This uses the same state pattern as the press action (FIRING, SETTING_DIR and
            // CANCELING active, FIRE_UI deactivated), but for TRIGGER_CONTINUOUS.
            triggers.Active(SkillTriggerList.TRIGGER_CONTINUOUS, SkillTriggerList.STATE_FIRING);
            triggers.Deactive(SkillTriggerList.TRIGGER_CONTINUOUS, SkillTriggerList.STATE_FIRE_UI);
            triggers.Active(SkillTriggerList.TRIGGER_CONTINUOUS, SkillTriggerList.STATE_SETTING_DIR);
            triggers.Active(SkillTriggerList.TRIGGER_CONTINUOUS, SkillTriggerList.STATE_CANCELING);

            // The drag action's handler goes into mComDirHandler, not mComHandler, which is the
            // field the press and release actions use.
            dragAction.mComDirHandler = KCommonSetDir.Make(true);

            // The drag action starts disabled, and nothing in this method enables it.
            dragAction.Active = false;

            // 取消
            KSkCancel cancelAct = new KSkCancel(true);
            // KSkCancel is constructed with true. Its trigger list then gets one Active entry and
            // three Deactive entries for TRIGGER_CANCEL.
            status.AddAction(skillID, idx, cancelAct);
            triggers = cancelAct.mTriggerList;
            // STATE_FIRE_UI is the only state set through Active for TRIGGER_CANCEL, the reverse
            // of the press and drag actions.
            triggers.Active(SkillTriggerList.TRIGGER_CANCEL, SkillTriggerList.STATE_FIRE_UI);
            triggers.Deactive(SkillTriggerList.TRIGGER_CANCEL, SkillTriggerList.STATE_SETTING_DIR);
            triggers.Deactive(SkillTriggerList.TRIGGER_CANCEL, SkillTriggerList.STATE_FIRING);
            triggers.Deactive(SkillTriggerList.TRIGGER_CANCEL, SkillTriggerList.STATE_CANCELING);


            // The four flags are written directly on the firing action's skill info first, and
            // only then does ResetSkillState run. This is a different member from the ResetState
            // called by SkyeAnShaShouNu's handler.
            Action<KBaseSkillAction, CmdSkillCtrl> actCancel = (act, cmd) =>
            {

                act.mSkillInfo.mIsDrag = false;
                act.mSkillInfo.mFiring = false;
                act.mSkillInfo.mFireStateUI = false;
                act.mSkillInfo.mSettingDir = false;
                act.mSkillInfo.ResetSkillState();
            };

            // The reset handler is attached to the cancel action only; the release action below
            // gets a shot handler and no reset handler.
            cancelAct.mHandler = actCancel;
            // The cancel action starts disabled, like the drag action.
            cancelAct.Active = false;

            // 拖动后确定释放
            KSkPointUpShoot release_point_act = new KSkPointUpShoot();
            status.AddAction(skillID, idx, release_point_act);
            // triggers is switched to the release action's list before the four calls below.
            triggers = release_point_act.mTriggerList;
            // TRIGGER_RELEASE_UP_POINT uses the same split as the cancel action: Active only for
            // STATE_FIRE_UI, Deactive for the other three states.
            triggers.Deactive(SkillTriggerList.TRIGGER_RELEASE_UP_POINT, SkillTriggerList.STATE_FIRING);
            triggers.Active(SkillTriggerList.TRIGGER_RELEASE_UP_POINT, SkillTriggerList.STATE_FIRE_UI);
            triggers.Deactive(SkillTriggerList.TRIGGER_RELEASE_UP_POINT, SkillTriggerList.STATE_SETTING_DIR);
            triggers.Deactive(SkillTriggerList.TRIGGER_RELEASE_UP_POINT, SkillTriggerList.STATE_CANCELING);
            // Passes null as the last argument where SkyeAnShaShouNu passes a list. Unlike that
            // class, this action gets no custom mHandler assigned after Make.
            release_point_act.mComHandler = KDirShoot.Make(1001, false, true, true, true, null);
            // The release action starts disabled like the drag and cancel actions, leaving the
            // press action as the only enabled action when InitSkillLogic returns.
            release_point_act.Active = false;
        }
    }
}
