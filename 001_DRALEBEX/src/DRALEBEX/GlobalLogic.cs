/*
 * Holds process-wide static state: three XTimer instances built during static initialization, a
 * SecondsTimer built on first access, and SetUpProtobufMsg, which passes each protobuf message
 * type with a numeric ID to Regist on one of three classes, PBReflectorZone, PBReflectorMatch or
 * PBReflectorReplay. Nothing in this class calls SetUpProtobufMsg, so a caller has to run it
 * before depending on those registrations, and running it again repeats every Regist call. Because
 * every member is static, all callers share the same timers and the same setup calls.
 */
using UnityEngine;


namespace DRALEBEX
{
    public class GlobalLogic
    {
        private static bool sIsSetUp = false;

        /// <summary>
        /// Created once when the class is first initialized. readonly stops the field from being
        /// pointed at another XTimer, but every caller of GlobalLogic reaches this one object, and
        /// the same holds for gLateTimer and gGlobalTimer below.
        /// </summary>
        public static readonly XTimer gTimer = new XTimer();

        public static readonly XTimer gLateTimer = new XTimer();

        public static readonly XTimer gGlobalTimer = new XTimer();


        static public void SetUpActionClass()
        {
            if (sIsSetUp)
            {
                return;
            }
        }



        /// <summary>
        /// Calls are grouped by feature, not sorted by ID, so a new message is easiest to find and
        /// check beside its feature group. On the zone side most request types take an ID and their
        /// response the next one up, while push and notice types use the separate 12288 to 12319
        /// block.
        /// </summary>
        public static void SetUpProtobufMsg()
        {
            //后端 proto 消息注册表
            //Zone
            PBReflectorZone.Regist<proto.LoginReq>(131072);    //#
            // Each response follows its request by one: LoginReq 131072 pairs with LoginRsp
            // 131073, and LogoutReq 131074 pairs with LogoutRsp 131075.
            PBReflectorZone.Regist<proto.LoginRsp>(131073);    //#
            PBReflectorZone.Regist<proto.LogoutReq>(131074);   //#
            PBReflectorZone.Regist<proto.LogoutRsp>(131075);   //#
            PBReflectorZone.Regist<proto.HeartBeatReq>(131076);    //#
            PBReflectorZone.Regist<proto.HeartBeatRsp>(131077);    //#

            //match申请匹配服务器 
            PBReflectorZone.Regist<proto.GameMatchReq>(131328);    //#
            // Despite the match name, this pair goes to PBReflectorZone, at 131328 for the request
            // and 131329 for the response.
            PBReflectorZone.Regist<proto.GameMatchRsp>(131329);    //#
            // A notice with no request of its own; 12288 is the lowest ID in the push and notice
            // block used by the zone calls.
            PBReflectorZone.Regist<proto.ClientGameFindMatchNotify>(12288);    //#

            // Three request and response pairs in a row, 131084 through 131089, each request on an
            // even ID and its response one higher.
            PBReflectorZone.Regist<proto.CardLevelUpReq>(131084);  //#
            PBReflectorZone.Regist<proto.CardLevelUpRsp>(131085);  //#
            PBReflectorZone.Regist<proto.CardUseGroupReq>(131086); //#
            PBReflectorZone.Regist<proto.CardUseGroupRsp>(131087); //#
            PBReflectorZone.Regist<proto.CardUseCardReq>(131088);  //#
            PBReflectorZone.Regist<proto.CardUseCardRsp>(131089);  //#

            //skin model
            PBReflectorZone.Regist<proto.HeroUseSkinReq>(131092); //#
            // The skin pair at 131092/131093 is written before the buy pair at 131090/131091,
            // which shows the list follows feature order rather than ascending IDs.
            PBReflectorZone.Regist<proto.HeroUseSkinRsp>(131093); //#

            PBReflectorZone.Regist<proto.BuyReq>(131090);  //#
            PBReflectorZone.Regist<proto.BuyRsp>(131091);  //#
            PBReflectorZone.Regist<proto.MallBuyReq>(131124);  //#
            PBReflectorZone.Regist<proto.MallBuyRsp>(131125);  //#
            // An unpaired push at 12311, placed among the purchase calls rather than beside the
            // other 12288 to 12319 types.
            PBReflectorZone.Regist<proto.ClientPushCashBuyGoods>(12311);   //#
            PBReflectorZone.Regist<proto.InventoryUseReq>(131120); //#
            PBReflectorZone.Regist<proto.InventoryUseRsp>(131121); //#
            PBReflectorZone.Regist<proto.TouchReq>(131096);    //#
            PBReflectorZone.Regist<proto.TouchRsp>(131097);    //#
            // This pair starts on an odd ID, 131409 with response 131410, so the even-request
            // pattern above does not hold for every pair; only the response being one higher does.
            PBReflectorZone.Regist<proto.MainUseEffectReq>(131409);    //#
            PBReflectorZone.Regist<proto.MainUseEffectRsp>(131410);    //#
            // Two more pushes, 12292 and 12291, listed out of numeric order.
            PBReflectorZone.Regist<proto.ClientSyncUserData>(12292);   //#
            PBReflectorZone.Regist<proto.ClientKickOffNotify>(12291);  //#

            //match匹配服   //#
            PBReflectorMatch.Regist<proto.GameHeartBeat>(1000);    //#     
            // Match IDs are small numbers from 1000 up. GameSelectHero 1025 and its notice
            // GameNotifyHeroSelected 1027 differ by two, unlike the pairs below that differ by
            // 10000.
            PBReflectorMatch.Regist<proto.GameSelectHero>(1025);   //#
            PBReflectorMatch.Regist<proto.GameSelectCardV2>(1028); //#
            PBReflectorMatch.Regist<proto.GameSelectHeroConfirm>(1026);    //#
            // 11026 is GameSelectHeroConfirm's 1026 plus 10000; the same offset links 1020 with
            // 11020, 1030 with 11030, 1006 with 11006, 3000 with 13000 and 1103 with 11103 further
            // down.
            PBReflectorMatch.Regist<proto.GameSelectHeroUnConfirmV2>(11026);   //#
            PBReflectorMatch.Regist<proto.GameNotifyLoadBegin>(11002);     //#
            // Load begin takes 11002 but load finish takes 1004, so a Notify name does not by
            // itself mean an ID above 11000.
            PBReflectorMatch.Regist<proto.GameNotifyLoadFinish>(1004); //#
            // The stat report shares 11004 with the game-begin notice; the notice, which BattleToMainSceneLogic
            // handles under 11004, is registered after it, so a received 11004 decodes as the notice.
            PBReflectorMatch.Regist<proto.GameAllStatReport>(11004);    //#*
            PBReflectorMatch.Regist<proto.GameNotifyGameBegin>(11004);//#
            PBReflectorMatch.Regist<proto.GameNotifyHeroSelected>(1027);//#
            PBReflectorMatch.Regist<proto.GameNotifyCardSelectedV2>(1029);//#
            // 1003 is also the ID RecordGetFrameRsp receives later, but that call is made on
            // PBReflectorReplay, a different class from this one.
            PBReflectorMatch.Regist<proto.GameLoadProcess>(1003);   //#
            PBReflectorMatch.Regist<proto.GamePrepare>(1020);           //#
            PBReflectorMatch.Regist<proto.GamePrepareNotify>(11020);    //#
            PBReflectorMatch.Regist<proto.GamePrepareTimeout>(11022);   //#

            PBReflectorMatch.Regist<proto.GamePrepareAllPrepared>(11021);   //#
            PBReflectorMatch.Regist<proto.GameCancelPrepare>(1030);     //#
            PBReflectorMatch.Regist<proto.GameCancelPrepareNotify>(11030);  //#
            PBReflectorMatch.Regist<proto.GameForceLeave>(1008);    //#
            PBReflectorMatch.Regist<proto.GameEnd>(1006); //#
            PBReflectorMatch.Regist<proto.GameEndReport>(1010);     //#*
            PBReflectorMatch.Regist<proto.GameNotifyGameEnd>(11006);    //#*

            PBReflectorMatch.Regist<proto.GameChat>(3000);  //#*
            PBReflectorMatch.Regist<proto.GameNotifyChat>(13000);   //#*
            PBReflectorMatch.Regist<proto.GameGetFrame>(1102);  //#
            PBReflectorMatch.Regist<proto.GameGetInitInfoReq>(1103);    //#*
            PBReflectorMatch.Regist<proto.GameGetInitInfoRsp>(11103);   //#*
            // The status check pair uses the plus-10000 offset, 1107 and 11107, whereas the king
            // status pair below sits at 11109 and 11110 with the response just one higher.
            PBReflectorMatch.Regist<proto.GameStatusCheckReq>(1107); //#
            PBReflectorMatch.Regist<proto.GameStatusCheckRsp>(11107); //#
            PBReflectorMatch.Regist<proto.GameStatusKingReq>(11109); //#
            PBReflectorMatch.Regist<proto.GameStatusKingRsp>(11110); //#
            // GameSelectKing 1023 and GameFinalKing 11023 also differ by 10000.
            PBReflectorMatch.Regist<proto.GameSelectKing>(1023); //#
            PBReflectorMatch.Regist<proto.GameFinalKing>(11023); //#
            PBReflectorMatch.Regist<proto.GameNotifyUnysnc>(11108); //#
            // These two calls use the Regist overload without an ID argument, so any ID they get
            // comes from inside PBReflectorMatch rather than from this method.
            PBReflectorMatch.Regist<proto.GameSelectRunePage>(); //#
            PBReflectorMatch.Regist<proto.GameNotifySelectRunePage>(); //#
            // The V3 rune page selection, by contrast, is given 1024 explicitly.
            PBReflectorMatch.Regist<proto.GameSelectRuneV3Page>(1024); //#
            PBReflectorMatch.Regist<proto.GameSelectSkin>(1013);    //#

            //动态 proto 序列化
            PBReflectorZone.Regist<proto.ClientGameFinalReport>(12299);       //#

            //zone重发命令
            PBReflectorZone.Regist<proto.ClientPushChat>(12293);        //#
            // Chat calls use the 720896 to 720905 range; ChatReq is registered here with no
            // response type next to it.
            PBReflectorZone.Regist<proto.ChatReq>(720896);          //#
            PBReflectorZone.Regist<proto.ChatGetOfflineMsgReq>(720898);     //#
            PBReflectorZone.Regist<proto.ChatGetOfflineMsgRsp>(720899);     //#
            PBReflectorZone.Regist<proto.ChatReadOfflineMsgReq>(720904);    //#
            PBReflectorZone.Regist<proto.ChatReadOfflineMsgRsp>(720905);    //#
            PBReflectorZone.Regist<proto.ChatGetTypeAllMsgReq>(720902);     //#
            PBReflectorZone.Regist<proto.ChatGetTypeAllMsgRsp>(720903);     //#

            //CSMail 邮件系统 #
            PBReflectorZone.Regist<proto.ReadMailReq>(196608);          //#
            PBReflectorZone.Regist<proto.MailAttachReq>(196610);        //#
            PBReflectorZone.Regist<proto.DelMailReq>(196612);           //#
            PBReflectorZone.Regist<proto.GetMailListReq>(196614);       //#

            // All mail responses come after all mail requests, and each response is its request's
            // ID plus one, for example ReadMailReq 196608 and ReadMailRsp 196609.
            PBReflectorZone.Regist<proto.MailAttachRsp>(196611);        //#
            PBReflectorZone.Regist<proto.ReadMailRsp>(196609);          //#
            PBReflectorZone.Regist<proto.DelMailRsp>(196613);           //#
            PBReflectorZone.Regist<proto.GetMailListRsp>(196615);       //#
            // The mail update notice uses the push block at 12305, not the mail range.
            PBReflectorZone.Regist<proto.NotifyMailUpdateNotify>(12305);    //#

            // A report request registered on its own, with no response type beside it.
            PBReflectorZone.Regist<proto.GameLogReportReq>(131104);     //#*

            //公会系统 #*
            PBReflectorZone.Regist<proto.MatchGetGroupInfoReq>(393222);    //#*
            PBReflectorZone.Regist<proto.MatchGetGroupInfoRsp>(393223);    //#*

            // Social calls cover 786432 to 786441; the group opens at 786434 because AddFriend is
            // written before GetSocialInfo.
            PBReflectorZone.Regist<proto.AddFriendReq>(786434);     //#
            PBReflectorZone.Regist<proto.AddFriendRsp>(786435);     //#
            PBReflectorZone.Regist<proto.GetSocialInfoReq>(786432);     //#
            PBReflectorZone.Regist<proto.GetSocialInfoRsp>(786433);     //#
            PBReflectorZone.Regist<proto.ConfirmFriendReq>(786436);     //#
            PBReflectorZone.Regist<proto.ConfirmFriendRsp>(786437);     //#
            PBReflectorZone.Regist<proto.ShieldUserReq>(786438);    //#
            PBReflectorZone.Regist<proto.ShieldUserRsp>(786439);    //#
            PBReflectorZone.Regist<proto.SearchRoleReq>(786440);    //#
            PBReflectorZone.Regist<proto.SearchRoleRsp>(786441);    //#

            // Batch icon lookup pair at 655360/655361, the only IDs in that range in this method.
            PBReflectorZone.Regist<proto.InfoRoleIconInfoMGetReq>(655360);  //#
            PBReflectorZone.Regist<proto.InfoRoleIconInfoMGetRsp>(655361);  //#
            PBReflectorZone.Regist<proto.ClientUpdateSocialInfoNotify>(12294);  //#

            // Team and invite pushes continue the 12288 to 12319 block with 12300, 12295, 12296
            // and 12298.
            PBReflectorZone.Regist<proto.ClientPushFriendRejectNotify>(12300);  //#
            PBReflectorZone.Regist<proto.ClientInviteMatchNofify>(12295);  //#
            PBReflectorZone.Regist<proto.ClientTeamMatchJoinNofity>(12296);    //#
            PBReflectorZone.Regist<proto.ClientTeamMatchBeginMatchNotify>(12298);  //#

            //强制解绑的协议
            PBReflectorZone.Regist<proto.ClientPushGetCompensation>(12310);

            //zone真实切磋模块
            PBReflectorZone.Regist<proto.TeamMatchInviteReq>(131334);    //#
            // Team match pairs run 131334 through 131345 in ascending order, each response one
            // above its request, and the leader-quit push 12297 ends the group.
            PBReflectorZone.Regist<proto.TeamMatchInviteRsp>(131335);    //#
            PBReflectorZone.Regist<proto.TeamMatchKickoutReq>(131336);   //#
            PBReflectorZone.Regist<proto.TeamMatchKickoutRsp>(131337);   //#
            PBReflectorZone.Regist<proto.TeamMatchAcceptInviteReq>(131338);  //#
            PBReflectorZone.Regist<proto.TeamMatchAcceptInviteRsp>(131339);  //#
            PBReflectorZone.Regist<proto.TeamMatchCancelReq>(131340);    //#
            PBReflectorZone.Regist<proto.TeamMatchCancelRsp>(131341);    //#
            PBReflectorZone.Regist<proto.TeamMatchQuitReq>(131342);  //#
            PBReflectorZone.Regist<proto.TeamMatchQuitRsp>(131343);  //#
            PBReflectorZone.Regist<proto.TeamMatchResetReq>(131344); //#
            PBReflectorZone.Regist<proto.TeamMatchResetRsp>(131345); //#
            PBReflectorZone.Regist<proto.ClientTeamMatchLeaderQuitNotify>(12297);    //#

            //名字系统协议
            PBReflectorZone.Regist<proto.SetNameReq>(131362);       //#
            // Name pairs sit at 131362/131363 and 131366/131367; nothing in this method uses
            // 131364 or 131365.
            PBReflectorZone.Regist<proto.SetNameRsp>(131363);       //#
            PBReflectorZone.Regist<proto.QueryNameDuplicationReq>(131366);  //#
            PBReflectorZone.Regist<proto.QueryNameDuplicationRsp>(131367);  //#
            //历史兑换协议
            PBReflectorZone.Regist<proto.MissionRedeemRewardReq>(131126);   //#
            PBReflectorZone.Regist<proto.MissionRedeemRewardRsp>(131127);   //#
            PBReflectorZone.Regist<proto.MissionRedeemActivityRewardReq>(131128);   //#
            PBReflectorZone.Regist<proto.MissionRedeemActivityRewardRsp>(131129);   //#
            //每日任务兑换协议
            PBReflectorZone.Regist<proto.DailyMissionRedeemRewardReq>(131428);  //#
            PBReflectorZone.Regist<proto.DailyMissionRedeemRewardRsp>(131429);  //#

            //主播后台请求刷新任务
            PBReflectorZone.Regist<proto.DailyMissionRefreshReq>(131430);       //#
            PBReflectorZone.Regist<proto.DailyMissionRefreshRsp>(131431);       //#
            //支付
            PBReflectorZone.Regist<proto.PayRedeemFirstPayRewardReq>(131168);   //#
            PBReflectorZone.Regist<proto.PayRedeemFirstPayRewardRsp>(131169);   //#
            PBReflectorZone.Regist<proto.PayDebugReq>(131170);   //#
            PBReflectorZone.Regist<proto.PayDebugRsp>(131171);   //#

            //开箱协议
            PBReflectorZone.Regist<proto.OpenTreasureChestReq>(131172); //#
            PBReflectorZone.Regist<proto.OpenTreasureChestRsp>(131173); //#

            //录像服 #
            PBReflectorReplay.Regist<proto.RecordGetGameInfoReq>(1000);     //#
            // The replay IDs start again at 1000 and reuse numbers also passed to
            // PBReflectorMatch, 1000 for GameHeartBeat and 1003 for GameLoadProcess; these calls
            // are made on PBReflectorReplay instead.
            PBReflectorReplay.Regist<proto.RecordGetGameInfoRsp>(1001);     //#
            PBReflectorReplay.Regist<proto.RecordGetFrameReq>(1002);        //#
            PBReflectorReplay.Regist<proto.RecordGetFrameRsp>(1003);        //#

            //新手引导礼包#
            PBReflectorZone.Regist<proto.RedeemNoviceGuideRewardReq>(131132);   //#
            PBReflectorZone.Regist<proto.RedeemNoviceGuideRewardRsp>(131133);   //#
            //匹配服 #
            PBReflectorMatch.Regist<proto.GameCheckInfoReport>(1005);       //#

            //协议透传问题
            PBReflectorZone.Regist<proto_lua.LuaReq>(0x00020200);       //#
            // The Lua request and response IDs are written in hex with consecutive values, while
            // the notice takes 12301 from the push block.
            PBReflectorZone.Regist<proto_lua.LuaRsp>(0x00020201);       //#
            PBReflectorZone.Regist<proto_lua.LuaNotify>(12301);     //#


            // Every call in this rune group uses the ID-less Regist overload of PBReflectorZone,
            // so this method sets none of their IDs.
            PBReflectorZone.Regist<proto.RuneBuyReq>();     //#
            PBReflectorZone.Regist<proto.RuneBuyRsp>();     //#
            PBReflectorZone.Regist<proto.RuneMountReq>();   //#
            PBReflectorZone.Regist<proto.RuneMountRsp>();   //#
            PBReflectorZone.Regist<proto.RunePageBuyReq>(); //#
            PBReflectorZone.Regist<proto.RunePageBuyRsp>(); //#
            PBReflectorZone.Regist<proto.RunePageSetNameReq>(); //#
            PBReflectorZone.Regist<proto.RunePageSetNameRsp>(); //#
            PBReflectorZone.Regist<proto.RuneSellReq>();    //#
            PBReflectorZone.Regist<proto.RuneSellRsp>();    //#
            PBReflectorZone.Regist<proto.RuneSlotBuyReq>(); //#
            PBReflectorZone.Regist<proto.RuneSlotBuyRsp>(); //#
            PBReflectorZone.Regist<proto.RuneUnmountReq>(); //#
            PBReflectorZone.Regist<proto.RuneUnmountRsp>(); //#
            PBReflectorZone.Regist<proto.RuneUnmountAllReq>();  //#
            PBReflectorZone.Regist<proto.RuneUnmountAllRsp>();  //#
            PBReflectorZone.Regist<proto.RunePageSelectReq>();  //#
            PBReflectorZone.Regist<proto.RunePageSelectRsp>();  //#

            //符文2.0
            PBReflectorZone.Regist<proto.RuneV3LevelUpReq>(131156); //#
            // A rune block from 131156 to 131163 in request-then-response pairs; the related pair
            // at 131154/131155 is registered further down.
            PBReflectorZone.Regist<proto.RuneV3LevelUpRsp>(131157); //#
            PBReflectorZone.Regist<proto.RuneV3RefreshSuperRuneReq>(131158);    //#
            PBReflectorZone.Regist<proto.RuneV3RefreshSuperRuneRsp>(131159);    //#
            PBReflectorZone.Regist<proto.RuneV3UseOrDiscardNewSuperRuneReq>(131160);    //#
            PBReflectorZone.Regist<proto.RuneV3UseOrDiscardNewSuperRuneRsp>(131161);    //#
            PBReflectorZone.Regist<proto.RuneV3BuyPageReq>(131162); //#
            PBReflectorZone.Regist<proto.RuneV3BuyPageRsp>(131163); //#

            //取消排队推送
            PBReflectorZone.Regist<proto.ClientPushMatchCancelNotify>(12302);

            //ANDROID反馈 #
            PBReflectorZone.Regist<proto.InappFeedbackReq>(131184);     //#
            PBReflectorZone.Regist<proto.InappFeedbackRsp>(131185);     //#

            //apple服 #
            PBReflectorZone.Regist<proto.IosPayReq>(0x00100000);     //#
            // Store payment pairs use hex-written IDs, each response one above its request.
            PBReflectorZone.Regist<proto.IosPayRsp>(0x00100001);     //#

            //google服 #
            PBReflectorZone.Regist<proto.AndroidPayReq>(0x00100002);     //#
            PBReflectorZone.Regist<proto.AndroidPayRsp>(0x00100003);     //#

            //steam服
            PBReflectorZone.Regist<proto.SteamPayReq>(0x00100008);   //#
            // PayReq and PayRsp (0x00100008/0x00100009) are written before PayApplyReq and
            // PayApplyRsp (0x00100006/0x00100007) even though their IDs are higher.
            PBReflectorZone.Regist<proto.SteamPayRsp>(0x00100009);   //#
            PBReflectorZone.Regist<proto.SteamPayApplyReq>(0x00100006);  //#
            PBReflectorZone.Regist<proto.SteamPayApplyRsp>(0x00100007);  //#

            //我的账号列表
            PBReflectorZone.Regist<proto.GetMyAccountsRsp>(131387);     //#

            //账号系统 #
            PBReflectorZone.Regist<proto.AccountCreateTouristAccountReq>(0x000F0002);   //#
            // Account pairs are hex-written and consecutive, but CopyAccount (0x000F000A) is
            // listed before CreateUidByAccount (0x000F0006).
            PBReflectorZone.Regist<proto.AccountCreateTouristAccountRsp>(0x000F0003);   //#
            PBReflectorZone.Regist<proto.AccountGetUidByAccountReq>(0x000F0004);    //#
            PBReflectorZone.Regist<proto.AccountGetUidByAccountRsp>(0x000F0005);    //#
            PBReflectorZone.Regist<proto.AccountCopyAccountReq>(0x000F000A);    //#
            PBReflectorZone.Regist<proto.AccountCopyAccountRsp>(0x000F000B);    //#
            PBReflectorZone.Regist<proto.AccountCreateUidByAccountReq>(0x000F0006);     //#
            PBReflectorZone.Regist<proto.AccountCreateUidByAccountRsp>(0x000F0007);     //#

            //段位系统 
            PBReflectorZone.Regist<proto.GetRankInfoReq>(0x00020112);   //#
            PBReflectorZone.Regist<proto.GetRankInfoRsp>(0x00020113);   //#

            // 主播模式
            PBReflectorZone.Regist<proto.MainGetGameonTournamentListRsp>(131449);   //#
            // The response is registered before its request here, 131449 before 131448; the pair
            // still differs by one.
            PBReflectorZone.Regist<proto.MainGetGameonTournamentListReq>(131448);   //#
            PBReflectorZone.Regist<proto.MainLinkTwitchAccountReq>(131446); //#
            PBReflectorZone.Regist<proto.MainLinkTwitchAccountRsp>(131447); //#
            PBReflectorZone.Regist<proto.MainActiveGameOnTournamentReq>(131444);    //#
            PBReflectorZone.Regist<proto.MainActiveGameOnTournamentRsp>(131445);    //#
            // 段位赛段位奖励
            PBReflectorZone.Regist<proto.RedeemRankSettlementsReq>(131214); //#
            PBReflectorZone.Regist<proto.RedeemRankSettlementsRsp>(131215); //#
            // 段位赛周奖励
            PBReflectorZone.Regist<proto.RedeemRankWeekRewardsReq>(131220); //#
            PBReflectorZone.Regist<proto.RedeemRankWeekRewardsRsp>(131221); //#
            //断线重连匹配状态检测
            PBReflectorZone.Regist<proto.MatchCheckMatchingReq>(393218);   //#*
            // Matching-state check pair at 393218/393219, the low end of the range shared with the
            // group and ping calls.
            PBReflectorZone.Regist<proto.MatchCheckMatchingRsp>(393219);   //#*

            //设置头像
            PBReflectorZone.Regist<proto.SetImageReq>(131380);      //#
            PBReflectorZone.Regist<proto.SetImageRsp>(131381);      //#
            PBReflectorZone.Regist<proto.GetUserInfoReq>(131078);   //#
            PBReflectorZone.Regist<proto.GetUserInfoRsp>(131079);   //#
            // Level-up and marquee pushes at 12304 and 12303.
            PBReflectorZone.Regist<proto.ClientPushAddLevel>(12304);    //#

            PBReflectorZone.Regist<proto.ClientPushHorseLamp>(12303);

            //match综合服协议

            PBReflectorZone.Regist<proto.MatchGameGetPingSvrReq>(393220);  //#*
            PBReflectorZone.Regist<proto.MatchGameGetPingSvrRsp>(393221);  //#*

            //端快讯信息            
            PBReflectorZone.Regist<proto.ClientGetTipsUrlListReq>(131384);  //#
            PBReflectorZone.Regist<proto.ClientGetTipsUrlListRsp>(131385);  //#
            //查询比赛结果
            PBReflectorZone.Regist<proto.GetGameRecordByUniversalIDReq>(131188);    //#
            PBReflectorZone.Regist<proto.GetGameRecordByUniversalIDRsp>(131189);    //#
            //客户端获取头部和金刚位配置
            PBReflectorZone.Regist<proto.ClientGetMallConfListReq>(131388); //#
            PBReflectorZone.Regist<proto.ClientGetMallConfListRsp>(131389); //#
            //盲盒
            //抽盲盒奖励
            PBReflectorZone.Regist<proto.MysteryBoxLuckyDrawReq>(131202);   //#
            // Mystery box pairs span 131200 to 131207 and are listed in feature order, draw, buy,
            // remove, then config, rather than by ID.
            PBReflectorZone.Regist<proto.MysteryBoxLuckyDrawRsp>(131203);   //#
            //购买盲盒奖励
            PBReflectorZone.Regist<proto.MysteryBoxLuckyBuyReq>(131204);    //#
            PBReflectorZone.Regist<proto.MysteryBoxLuckyBuyRsp>(131205);    //#
            //删除盲盒兑换记录
            PBReflectorZone.Regist<proto.RemoveMysteryBoxItemReq>(131200);      //#
            PBReflectorZone.Regist<proto.RemoveMysteryBoxItemRsp>(131201);      //#
            //拉去盲盒配置
            PBReflectorZone.Regist<proto.MysteryBoxGetConfReq>(131206);     //#
            PBReflectorZone.Regist<proto.MysteryBoxGetConfRsp>(131207);     //#


            // Config and item pushes at 12307, 12306 and 12308.
            PBReflectorZone.Regist<proto.ClientPushUpdateMallConf>(12307);
            PBReflectorZone.Regist<proto.ClientPushUpdateMysteryBoxConf>(12306);
            PBReflectorZone.Regist<proto.ClientPushItemGetNotify>(12308);

            // The account list pair uses the hex account range, 0x000F000C and 0x000F000D; the
            // earlier GetMyAccountsRsp call uses the decimal 131387 instead.
            PBReflectorZone.Regist<proto.AccountGetMyAccountsReq>(0x000F000C);  //#
            PBReflectorZone.Regist<proto.AccountGetMyAccountsRsp>(0x000F000D);  //#

            //创建新的游客账号
            PBReflectorZone.Regist<proto.AccountCreateTouristAccountByOtherAccountReq>(0x000F000E); //#    
            PBReflectorZone.Regist<proto.AccountCreateTouristAccountByOtherAccountRsp>(0x000F000F); //#


            //盲盒英雄
            PBReflectorZone.Regist<proto.DrawFreeHeroReq>(131208);      //#
            PBReflectorZone.Regist<proto.DrawFreeHeroRsp>(131209);      //#

            //符文2.0
            PBReflectorZone.Regist<proto.Rune2LevelUpReq>(131154);  //#
            // The rune upgrade pair 131154/131155 sits just below the 131156 block registered
            // earlier.
            PBReflectorZone.Regist<proto.Rune2LevelUpRsp>(131155);  //#

            //手动重置商城限购
            PBReflectorZone.Regist<proto.ResetMallPurchaseQuotaReq>(131390);        //#
            PBReflectorZone.Regist<proto.ResetMallPurchaseQuotaRsp>(131391);        //#

            //写临界日志到服务端
            PBReflectorZone.Regist<proto.ClientCriticalLog>(131106);    //#

            //幸运转盘
            PBReflectorZone.Regist<proto.DrawLuckyWheelReq>(131392);    //#
            PBReflectorZone.Regist<proto.DrawLuckyWheelRsp>(131393);    //#

            //BNB抽奖
            PBReflectorZone.Regist<proto.DrawRaffleItemReq>(131212);    //#
            PBReflectorZone.Regist<proto.DrawRaffleItemRsp>(131213);    //#

            //主播展示区
            PBReflectorZone.Regist<proto.SetUserZoneReq>(131411);       //#
            PBReflectorZone.Regist<proto.SetUserZoneRsp>(131412);       //#

            //手动购买等级
            PBReflectorZone.Regist<proto.BuyBattleCardLevelReq>(131415);    //#
            // Buying a level at 131415/131416 is written before claiming rewards at 131413/131414.
            PBReflectorZone.Regist<proto.BuyBattleCardLevelRsp>(131416);    //#

            //领取等级奖励
            PBReflectorZone.Regist<proto.GetBattleCardRewardsReq>(131413);  //#
            PBReflectorZone.Regist<proto.GetBattleCardRewardsRsp>(131414);  //#

            //等级发生变化
            PBReflectorZone.Regist<proto.ClientPushBattleCardLevelNotify>(12315);       //#

            //折扣礼包购买
            PBReflectorZone.Regist<proto.BattleCardDiscountPurchaseReq>(131432);        //#
            PBReflectorZone.Regist<proto.BattleCardDiscountPurchaseRsp>(131433);        //#

            //选手进游戏未确认后强行杀死
            PBReflectorZone.Regist<proto.ClientReportGameNotConfirmJoinRep>(131417);        //#
            // Even with the Rep suffix, this pair keeps the one-higher rule, 131417 and 131418.
            PBReflectorZone.Regist<proto.ClientReportGameNotConfirmJoinRsp>(131418);        //#
            PBReflectorZone.Regist<proto.ClientPushUpdateMallConf>(12307);      //#

            //盲盒币商城
            //兑换商品
            PBReflectorZone.Regist<proto.MysteryMallBuyReq>(131218);    //#
            PBReflectorZone.Regist<proto.MysteryMallBuyRsp>(131219);    //#
            //刷新货架
            PBReflectorZone.Regist<proto.MysteryMallRefreshReq>(131216);    //#
            // The shop refresh pair 131216/131217 follows the exchange pair 131218/131219.
            PBReflectorZone.Regist<proto.MysteryMallRefreshRsp>(131217);    //#

            //获取商城2.0配置
            PBReflectorZone.Regist<proto.ClientGetFlowMode2ConfListReq>(131434);    //#
            // Flow config pair at 131434/131435; its change push at 12317 comes next.
            PBReflectorZone.Regist<proto.ClientGetFlowMode2ConfListRsp>(131435);    //#

            //商城2.0配置变更推送
            PBReflectorZone.Regist<proto.ClientPushUpdateFlowMode2Conf>(12317); //#

            //英雄微光
            PBReflectorZone.Regist<proto.ClientPushUpdateOperationActivityConf>(12314); //#

            //英雄微光活动开始时推送
            PBReflectorZone.Regist<proto.ClientPushUpdateOperationActivityConf>(12319);
        }

        public static void SetUpUtils()
        {
            
        }


        /// <summary>
        /// Only GlobalLogic can assign this property, and no code in this class does, so readers
        /// get null until something inside the class sets it.
        /// </summary>
        public static Transform gTmpTransform
        {
            get;
            private set;
        }
        /// <summary>
        /// Backing store for GlobalSecondTimer; being private, it is reached only through that
        /// getter.
        /// </summary>
        private static SecondsTimer sSecondTimer { get; set; }

        /// <summary>
        /// Built with 1.0f on the first read and kept afterwards, so every later caller receives
        /// the same SecondsTimer instance.
        /// </summary>
        public static SecondsTimer GlobalSecondTimer
        {
            get
            {
                if (sSecondTimer == null)
                {
                    sSecondTimer = new SecondsTimer(1.0f);
                }
                return sSecondTimer;
            }
        }

    }
}
