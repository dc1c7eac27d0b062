/*
 * Builds the end-of-match results for a battle in two ways: from the server's final report, and
 * from the live hero entities on the client. OnClientGameFinalReport accepts a report only for the
 * local player's uid and the current game id. It then shows the result at once during
 * reconnection, or after a timer, through BattleResultPanel; that raises an event which OnOpen
 * handles to open the personal result view with the report. Client stats are gathered by
 * SetBattleData into two lists that hold the same entries: one ordered by SumData for MVP and MVP
 * rank, and one re-sorted per stat by SortListByType to give per-stat ranks. GetAllBattleInfoOnEnd
 * turns those ranks into medals and per-hero records for the outgoing GameEndReport, and each
 * accepted report is also sent to DeltaDNA analytics.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Cyrivan.DeltaDNANs;
using ProtoBuf;
using proto;

namespace DRALEBEX
{
    /// <summary>
    /// 结算面板
    /// </summary>
    public class PanelBattleResultRankLogic : BasePanelLogic
    {
        #region 数据接口

        /// <summary>
        /// Report last handed to the results flow. ShowPersonalRsultLater copies mRsp here, and the
        /// static BattleResultPanel reads it, so the result can be opened without an instance of
        /// this class.
        /// </summary>
        public static ClientGameFinalReport info = null;

        /// <summary>
        /// Handle of the pending delayed call to ShowPersonalRsultLater; that method nulls it when
        /// it runs, and Dispose releases it.
        /// </summary>
        private TimeoutInfo ShowPersonalRsultLaterTimeoutInfo;

        /// <summary>
        /// Per-hero client stats ordered by SumData, highest first, after SetBattleData. Index 0 is
        /// the MVP, and an entry's index is the MVP rank that GetMvpRankBySid returns.
        /// </summary>
        private List<BattleResutRankData> mListBattleInfo;  //内部运算用 计数
        /// <summary>
        /// Holds the same entry objects as mListBattleInfo but is re-sorted in place by
        /// SortListByType for each stat, so per-stat sorting never disturbs the SumData order used
        /// for the MVP.
        /// </summary>
        private List<BattleResutRankData> mListBattleInfoForSort; //内部运算排序用

        /// <summary>
        /// Per-team lists built from the server report by SetTeamResultBattleByServer. Both are
        /// filled in the same call, and a null list means they have not been built yet.
        /// </summary>
        private List<BattleResutRankData> mMyTeamBattleInfo = null;
        private List<BattleResutRankData> mOtherTeamBattleInfo = null;

        /// <summary>
        /// Outgoing report, built once by SetBattleReq and returned by GetBattleReq until it is
        /// cleared.
        /// </summary>
        private GameEndReport req = null;  //发送战绩用

        /// <summary>
        /// Per-hero hero-hit and non-hero-hit totals tagged with the sid, filled alongside
        /// mListBattleInfo and cleared with it on each rebuild.
        /// </summary>
        private List<DataHelper> listData = null;

        /// <summary>
        /// Final report from the server, set by OnClientGameFinalReport or by OnOpen, and read by
        /// the server-based getters and the analytics report.
        /// </summary>
        public ClientGameFinalReport mRsp = null;

        /// <summary>
        /// Profession entries; after SortHeroProfession they are ordered by Data, highest first,
        /// and a hero's index here is its PROFESSION rank in GetCurBattleByType.
        /// </summary>
        private List<HeroProfession> mHeroProfession = null;

        /// <summary>
        /// Result object shared by GetCurBattleData and GetCurBattleByServer. Each call clears and
        /// refills its list, so a caller holding the object sees whatever the latest call wrote.
        /// </summary>
        private CurBattleData mPlayerCurResult;

        private int mMyTeamKillCount = 0;

        private int mOtherTeamKillCount = 0;

        /// <summary>
        /// Promotion table rows for one hero, refilled by SetHeroTalentList and read by
        /// GetTalentIdByIndex.
        /// </summary>
        private List<TBL.X_PromotionProperty.Data.Values> mHeroTalentList;
        #region DataType

        /// <summary>
        /// Stat type codes. The same values tag BattleData entries and CurBattle.Type, and the
        /// sort, lookup and report methods all match on them.
        /// </summary>
        public class DataType
        {
            public const int SUM = 0;
            public const int HIT_COEFF = 1;
            public const int HEALING_COEFF = 2;
            public const int PROFESSION = 3;
            public const int SKILL1DATA = 4;
            public const int SKILL2DATA = 5;
            public const int BEAR_HIT = 6;
            public const int KILL_NUM = 7;//--击杀
            public const int TargetTime = 8;
            public const int KILL_NUM_NOASSIST = 9;
            public const int ASSIST_NUM = 10;//--助攻
            public const int DIED_NUM = 11;//--死亡
            public const int BATTLE_RATE = 12;
            public const int HIT_HERO = 13;

            public const int HIT_OTHER = 14;
        }
        #endregion

        /// <summary>
        /// One hero's per-stat results. Each CurBattle pairs a stat code with the hero's value and
        /// its rank among all heroes for that stat.
        /// </summary>
        public class CurBattleData
        {
            public int heroId;
            public int Sid;
            public List<CurBattle> ListCurBattle;
        }

        /// <summary>
        /// Rank is the hero's 0-based position when all heroes are sorted by this stat, highest
        /// first, or 10 when the value is zero, so rank 0 is the top.
        /// </summary>
        public class CurBattle
        {
            public int Type;
            public int Num;
            public int Rank;
            public CurBattle(int type, int num, int rank)
            {
                Type = type;
                Num = num;
                Rank = rank;
            }
        }

        /// <summary>
        /// Snapshot of one hero for the team lists that SetTeamMateInfo builds from the live view
        /// entities; TalentList holds the learned talent record converted to uint.
        /// </summary>
        public class TeamMateCurState
        {
            public int HeroId;
            public int TalentLev;
            public int CardId;
            public int Sid;
            public bool IsDead;
            public string PlayerName;

            public List<uint> TalentList;

            /// <summary>
            /// Set when the hero's match role has role_type 1.
            /// </summary>
            public bool IsKing;

            public TeamMateCurState(int heroId, int talentLev, int cardId, int sId, bool isDead, string name, bool isking, List<uint> talentList)
            {
                HeroId = heroId;
                TalentLev = talentLev;
                CardId = cardId;
                Sid = sId;
                IsDead = isDead;
                PlayerName = name;

                TalentList = talentList;

                IsKing = isking;
            }

        }

        /// <summary>
        /// Pairs a sid with a profession value; the entry's position in mHeroProfession gives the
        /// rank.
        /// </summary>
        public class HeroProfession
        {
            public int sId;
            public int Data;
            public HeroProfession(int sid, int data)
            {
                sId = sid;
                Data = data;
            }
        }

        /// <summary>
        /// Pairs a sid with one BattleData entry; used for the hero-hit and non-hero-hit totals
        /// kept in listData.
        /// </summary>
        public class DataHelper
        {
            public int sid;
            public BattleData data;
            public DataHelper(int sid, BattleData data)
            {
                this.sid = sid;
                this.data = data;
            }
        }

        #endregion

        public PanelBattleResultRankLogic()
        {

        }

        /// <summary>
        /// Opens the personal result view and passes the current report as its only parameter.
        /// </summary>
        public override void Active()
        {
            object[] pars = { mRsp };

            UIPanelManager.ShowPanelByCanvas2("PanelPersonalResultView", pars);
        }

        /// <summary>
        /// Handler for the PANEL_BATTLE_RESULT_RANK_OPEN event. It stores the report from the event
        /// parameter, tears down the audio manager and hides every panel before Active opens the
        /// result view, so the result view opens with no other panel showing.
        /// </summary>
        private void OnOpen(ref EventArguments e)
        {
            // The event's parameter replaces mRsp; a parameter of another type leaves mRsp null.
            mRsp = e.param as ClientGameFinalReport;

            SimpleSingleton<MAudioManager>.Instance.DoDestroy();
            //关闭所有面板
            UIPanelManager.HideAllPanel(false);

            Active();
        }

        /// <summary>
        /// Registers the open-event handler and the final-report network handler. Dispose removes
        /// exactly these two, so any handler added here also needs a matching removal there.
        /// </summary>
        public override void InitEvent()
        {
            PanelEvents.notifier.Regist("PANEL_BATTLE_RESULT_RANK_OPEN", OnOpen);
            SimpleSingleton<BridgeZone>.Instance.Regist((ushort)E_NetZoneCmd.CLIENT_GAME_FINAL_REPORT, OnClientGameFinalReport);
        }

        /// <summary>
        /// 刷新状态
        /// </summary>
        /// <param name="t"></param>
        private void ShowPersonalRsultLater(TimeoutInfo t)
        {
            // Clears the handle because the timer has already fired.
            ShowPersonalRsultLaterTimeoutInfo = null;
            // The battle result view is hidden before either follow-up panel opens.
            UIPanelManager.HidePanelByNameFromStack("PanelBattleResultView", true);

            // Publishes the report to the static field that BattleResultPanel reads.
            info = mRsp;

            // When sharing is open the share panel is shown instead, and BattleResultPanel is not
            // called from here.
            if (PanelBattleShare.ShareData.IsOpenShare())
            {
                UIPanelManager.ShowBattleShare();
            }
            else
            {
                BattleResultPanel();
            }
        }

        /// <summary>
        /// Hides the battle result view if one exists, then raises the competitive-result event for
        /// ranked modes or the rank-open event for other modes, both carrying the static report.
        /// When no report is stored, nothing is raised.
        /// </summary>
        public static void BattleResultPanel()
        {
            //关闭派遣完成面板
            PanelBattleResultLogic pbrl = GameLogic.Instance.mUILogic.mBattleResult;
            if (pbrl != null && pbrl.mView != null)
            {
                pbrl.mView.HidePanel(true);
            }

            if(info != null)
            {
                // Ranked modes go to a different result panel; only the other branch reaches
                // OnOpen in this class.
                if(SimpleSingleton<GlobalFunction>.Instance.IsInRankMode(info.game_mode))
                {
                    PanelEvents.notifier.DispatchCmd("PANEL_COMPETITIVE_RESULT", info);
                }
                else
                {
                    PanelEvents.notifier.DispatchCmd("PANEL_BATTLE_RESULT_RANK_OPEN", info);
                }
            }
        }

        /// <summary>
        /// Accepts the final report only when the packet header uid is the local player's and the
        /// report's game id equals the current one. CurGameID is then set to 0, so a repeated
        /// report for the same game no longer matches and is dropped. Any exception is caught and
        /// discarded, so a failure partway through skips the remaining steps, including the
        /// analytics report.
        /// </summary>
        public void OnClientGameFinalReport(IExtensible rspt)
        {
            try
            {
                // Without a network manager or player info there is no way to check the uid, so
                // the report is ignored.
                if (!SimpleSingleton<NetworkManager>.HasInstance())
                    return;

                ulong uid = SimpleSingleton<NetworkManager>.Instance.GetDecoder().RecvHead.uid;
                if (SimpleSingleton<DataManager>.Instance.PlayerInfo == null)
                    return;

                ulong myId = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetMyUID();

                if (uid != myId)
                {
                    return;
                }

                mRsp = rspt as ClientGameFinalReport;
                if (mRsp.game_id != SimpleSingleton<DataManager>.Instance.GlobalData.CurGameID)
                    return;
                else
                    SimpleSingleton<DataManager>.Instance.GlobalData.CurGameID = 0;

                // Experience data is taken from the report before the result is shown in either
                // path.
                SimpleSingleton<BattleCardModel>.Instance.SetExpData(mRsp);

                // During reconnection the virtual input is cleared and the result is shown at once
                // with the loading panel hidden; otherwise the result is shown after a 10.0 delay
                // on the global timer.
                if (GameLogic.Instance.mReconnector.ReconnectMode)
                {
                    //清空虚拟输入信息
                    AsyncEventPipe pipe = SimpleSingleton<VMCache>.Instance.EventPipeToKernal;

                    if (pipe != null)
                    {
                        // The clear command is queued and the pipe is dispatched right away rather
                        // than left waiting in the queue.
                        pipe.AddCmd((int)MSGID.EclearVInput, null);
                        pipe.DispatchAllCmd();
                    }
                    ShowPersonalRsultLater(null);
                    UIPanelManager.HideLoadProgressPanel();
                }
                else
                {
                    ShowPersonalRsultLaterTimeoutInfo = GlobalLogic.gGlobalTimer.SetTimeout(ShowPersonalRsultLater, 10.0f);
                }

                // Analytics are sent for every accepted report, in both the reconnection and the
                // timer path.
                SendBattleEndDeltaDNA(mRsp);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Builds the report on the first call and returns the stored one afterwards.
        /// </summary>
        public GameEndReport GetBattleReq()
        {
            if (req == null)
            {
                SetBattleReq();
            }
            return req;
        }

        #region 发送DeltaDNA方法

        /// <summary>
        /// Finds the local player's entry in the report by uid and sends battle id, mode, elo,
        /// match result, hero, level, skin, card and five talent ids to DeltaDNA. If no entry
        /// matches, the hero and talent fields are sent as 0.
        /// </summary>
        private void SendBattleEndDeltaDNA(ClientGameFinalReport rsp)
        {
            DataManager dm = SimpleSingleton<DataManager>.Instance;
            FightListInfo mFightListInfo = SimpleSingleton<DataManager>.Instance.mFightListInfo;
            proto.PbFullGameRole mRoleInfo = mFightListInfo.mMyRoleInfo;

            ulong battle_id = dm.GlobalData.mUniGameID;
            int match_type = (int)rsp.game_mode;
            int elo = dm.PlayerInfo.RoleInfo.game_info.normal_game_elo;
            int match_result = SimpleSingleton<GlobalFunction>.Instance.GetBattleResult();
            int hero_id = 0;
            int hero_level = 0;
            int hero_skin = 0;
            int cardId = 0;
            int talent_1 = 0;
            int talent_2 = 0;
            int talent_3 = 0;
            int talent_4 = 0;
            int talent_5 = 0;

            for (int i = 0, max_i = rsp.game_end_consistent_data.game_end_role_data.Count; i < max_i; i++)
            {
                GameEndRoleData data = mRsp.game_end_consistent_data.game_end_role_data[i];
                // Matches on the uid from the local role info held by the fight list.
                if (data.uid == mRoleInfo.match_role.uid)
                {
                    hero_id = (int)data.hero_id;
                    hero_level = (int)data.talent_level;
                    hero_skin = (int)data.skin_id;
                    cardId = (int)data.card_id;

                    // Loads this hero's promotion rows before the talent lookups below use them.
                    SetHeroTalentList(hero_id);

                    List<int> talentList = new List<int>();
                    for (int j = 0, max_j = data.talent_list.Count; j < max_j; j++)
                    {
                        talentList.Add((int)data.talent_list[j]);
                    }
                    // Pads to five choices so the fixed indexes below stay in range; padded slots
                    // hold 0, which GetTalentIdByIndex maps to talent id 0.
                    while (talentList.Count < 5)
                    {
                        talentList.Add(0);
                    }

                    talent_1 = GetTalentIdByIndex(1, talentList[0]);
                    talent_2 = GetTalentIdByIndex(2, talentList[1]);
                    talent_3 = GetTalentIdByIndex(3, talentList[2]);
                    talent_4 = GetTalentIdByIndex(4, talentList[3]);
                    talent_5 = GetTalentIdByIndex(5, talentList[4]);

                    break;
                }
            }

            DeltaDNAWrapper.ReportRoleMatchEnd(battle_id,
                                               match_type,
                                               elo,
                                               match_result,
                                               hero_id,
                                               hero_level,
                                               hero_skin,
                                               cardId,
                                               talent_1,
                                               talent_2,
                                               talent_3,
                                               talent_4,
                                               talent_5);
        }

        /// <summary>
        /// Maps a talent slot and a choice to a talent id. Choice 0 gives 0; otherwise it finds the
        /// first row whose level is slot + 1 and returns talent_1[0] for choice 1 and talent_2[0]
        /// for any other choice. For example slot 2 with choice 1 reads talent_1[0] of the level-3
        /// row. An empty row list or no matching row gives 0.
        /// </summary>
        private int GetTalentIdByIndex(int level, int index)
        {
            if (mHeroTalentList != null && mHeroTalentList.Count > 0)
            {
                int rowLevel = level + 1;
                if (index != 0)
                {
                    for (int i = 0, max = mHeroTalentList.Count; i < max; i++)
                    {
                        TBL.X_PromotionProperty.Data.Values val = mHeroTalentList[i];
                        if (val.level == rowLevel)
                        {
                            if (index == 1)
                            {
                                return val.talent_1[0];
                            }
                            else
                            {
                                return val.talent_2[0];
                            }
                        }
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Refills the reused list with every X_PromotionProperty row whose heroID matches, in
        /// table order; an unknown hero leaves it empty.
        /// </summary>
        private void SetHeroTalentList(int heroId)
        {
            if (mHeroTalentList == null)
            {
                mHeroTalentList = new List<TBL.X_PromotionProperty.Data.Values>();
            }
            mHeroTalentList.Clear();

            List<TBL.X_PromotionProperty.Data.Values> dataList = TBL.X_PromotionProperty.Data.list;
            for (int i = 0, max = dataList.Count; i < max; i++)
            {
                TBL.X_PromotionProperty.Data.Values val = dataList[i];
                if (val.heroID == heroId)
                {
                    mHeroTalentList.Add(val);
                }
            }
        }
        #endregion

        #region 战绩统计以及显示
        /// <summary>
        /// When req is null and the argument is true, builds a new report from
        /// GetAllBattleInfoOnEnd. In every other case it sets req to null, so calling it again with
        /// the default argument clears the stored report instead of rebuilding it. If the role list
        /// comes back null, req stays non-null with no role data, and GetBattleReq returns it as
        /// is.
        /// </summary>
        public void SetBattleReq(bool IsSetNull = true)
        {
            if (req == null && IsSetNull == true)
            {
                req = new GameEndReport();
                req.consistent_data = new ConsistentData();

                List<GameEndRoleData> listGameEndRoleData = GetAllBattleInfoOnEnd();
                if (listGameEndRoleData == null) return;
                for (int i = 0, max = listGameEndRoleData.Count; i < max; i++)
                {
                    GameEndRoleData roleData = listGameEndRoleData[i];
                    req.consistent_data.game_end_role_data.Add(roleData);
                }

            }
            else
                req = null;

        }

        /// <summary>
        /// 获取发送战绩所需协议
        /// </summary>
        public List<GameEndRoleData> GetAllBattleInfoOnEnd()
        {
            // Rebuilds the client stats, then for each hero in SumData order creates a
            // GameEndRoleData holding the MVP flag and rank, per-stat values and ranks, a medal,
            // and identity fields from the match records. Returns null when the view data or the
            // main player is missing.
            List<GameEndRoleData> listGameRoleDataOnEnd = new List<GameEndRoleData>();
            #region  获取战斗数据
            GameViewData vd = SimpleSingleton<VMCache>.Instance.ViewData;
            ViewEntity mainPlayer = vd.Player;
            if (vd == null || mainPlayer == null || mainPlayer.Model == null) return null;
            XFragmentList<ViewEntity> view = vd.mViewEntitiesList;
            int teamId = mainPlayer.Model.TeamId;
            List<int> sidList = new List<int>();
            DataManager dm = SimpleSingleton<DataManager>.Instance;
            // Refreshes mListBattleInfo, listData and the sort list so the ranks below reflect
            // current entity data.
            SetBattleData();
            for (int i = 0; i < mListBattleInfo.Count; i++)
            {
                sidList.Add(mListBattleInfo[i].Sid);
            }
            // Top SumData entry; its sid marks is_mvp.
            BattleResutRankData mvp = GetMVP();
            SortHeroProfession();
            for (int i = 0; i < sidList.Count; ++i)
            {
                BattleResutRankData data = new BattleResutRankData();
                // sidList was copied from mListBattleInfo, so this search finds the entry with the
                // same sid.
                for (int j = 0, max = mListBattleInfo.Count; j < max; j++)
                {
                    BattleResutRankData val = mListBattleInfo[j];
                    if (val.Sid == sidList[i])
                    {
                        data = val;
                        break;
                    }
                }

                GameEndRoleData rData = new GameEndRoleData();

                // Gathers per-stat values and ranks for this sid; each GetCurBattleByType call
                // re-sorts the shared sort list.
                CurBattleData curBattleData = GetCurPlayerData(data.Sid, data.Index);

                if (mvp.Sid == data.Sid)
                {
                    rData.is_mvp = true;
                }
                else
                {
                    rData.is_mvp = false;
                }


                int score;
                // GetMvpRankBySid returns a 0-based index or -1, so mvp_rank is 1-based and
                // becomes 0 for a hero that is not found.
                var result = GetMvpRankBySid(data.Sid, out score);
                rData.mvp_rank = result + 1;
                rData.mvp_score = score;
                rData.is_slack = data.IsSlack;
                // Starts above every rank that can occur, including the 10 used for zero values,
                // so the lowest rank across the stats decides the medal.
                int medal = 9;
                var curbattles = curBattleData.ListCurBattle;

                // Damage, healing, damage taken, kills and deaths each feed their rank into medal;
                // assists and objective time are only copied. Deaths are ranked like the other
                // stats, highest count first.
                for (int j = 0, max = curbattles.Count; j < max; j++)
                {
                    CurBattle curBattle = curbattles[j];

                    switch (curBattle.Type)
                    {
                        case DataType.HIT_COEFF:
                            {
                                rData.total_damage = (uint)curBattle.Num;
                                rData.rank_damage = curBattle.Rank;
                                if (curBattle.Rank < medal)
                                {
                                    medal = curBattle.Rank;
                                }
                                break;
                            }
                        case DataType.HEALING_COEFF:
                            {
                                rData.total_cure = (uint)curBattle.Num;
                                rData.rank_heal = curBattle.Rank;
                                if (curBattle.Rank < medal)
                                {
                                    medal = curBattle.Rank;
                                }
                                break;
                            }
                        case DataType.BEAR_HIT:
                            {
                                rData.total_damaged = (uint)curBattle.Num;
                                rData.rank_damaged = curBattle.Rank;
                                if (curBattle.Rank < medal)
                                {
                                    medal = curBattle.Rank;
                                }

                                break;
                            }
                        case DataType.KILL_NUM:
                            {
                                rData.kill_and_assist = (uint)curBattle.Num;
                                rData.rank_kill_and_assist = curBattle.Rank;
                                if (curBattle.Rank < medal)
                                {
                                    medal = curBattle.Rank;
                                }
                                break;
                            }
                        case DataType.DIED_NUM:
                            {
                                rData.death = (uint)curBattle.Num;
                                rData.rank_death = curBattle.Rank;
                                if (curBattle.Rank < medal)
                                {
                                    medal = curBattle.Rank;
                                }
                                break;
                            }
                        case DataType.ASSIST_NUM:
                            {
                                rData.assist = (uint)curBattle.Num;
                                break;
                            }
                        case DataType.TargetTime:
                            {
                                rData.objective_time = curBattle.Num;
                                break;
                            }
                    }
                }

                // Maps the best rank to a medal: ranks 0 and 1 give 1, 2 to 3 give 2, 4 to 5 give
                // 3, anything else gives 0. Example: stat ranks 4, 10 and 2 leave a minimum of 2,
                // so the medal is 2.
                if (medal <= 1)                         //--mvp
                    rData.medal = 1;
                else if (medal <= 3 && medal > 1)    //--金色
                    rData.medal = 2;
                else if (medal <= 5 && medal > 3)    //--银色
                    rData.medal = 3;
                else                                  //--铜色
                    rData.medal = 0;

                // Finds the hero entity whose uid equals the stored Index to fill the identity
                // fields; if none matches, or its match record is missing, those fields keep their
                // defaults.
                for (int j = 0, max = view.Count; j < max; j++)
                {
                    ViewEntity v = view[j];
                    if (v.Model.EntityType != E_KernalEntityType.HERO) continue;
                    if (v.Model.Uid == data.Index)
                    {
                        MatchHeroInfo.Record record = SimpleSingleton<VMCache>.Instance.GetMatchHeroInfoByUid(v.Model.Uid);
                        if (record == null)
                            break;
                        int skinId = data.skinId;
                        rData.client_sid = (uint)data.Sid;//--客户端角色ID
                        rData.skin_id = (uint)skinId;//皮肤ID
                        rData.occupied = data.OccupyPointCount; //占领据点数量
                        rData.tower_destroyed = data.DestroyBastion;  //摧毁基地数量
                        rData.conti_kill = data.MaxKillNum;  //最高连续击杀
                        rData.hp_50_kill = data.KillHeroOn50; //残血击杀数量
                        rData.boss_summoned = data.BossSummoned; //召唤boss数量
                        rData.convoyed = data.MoveCarSuccess; //护送次数
                        rData.supply_destroyed = data.DestroySupply; //摧毁补给次数
                        rData.hero_id = (uint)data.heroId;
                        rData.cure_teammate = (uint)data.CureTeamMate;
                        rData.card_id = (uint)data.CardId;
                        rData.talent_level = (uint)data.TalentLev;
                        // Talent ids are copied one by one into the record's own list.
                        for (int a = 0, max_a = data.Talent_Id.Count; a < max_a; a++)
                        {
                            rData.talent_list.Add(data.Talent_Id[a]);
                        }
                        rData.join_battle_rate = 0;
                        int Sid = record.ID;
                        // The team comes from the fight list by sid, and the matching roster, own
                        // team or other team, is searched for that sid to get the uid.
                        int rTeamId = dm.mFightListInfo.GetTeamIdBySid((uint)Sid);
                        rData.team_id = (uint)rTeamId;
                        rData.game_result = SimpleSingleton<GlobalFunction>.Instance.GetCurTeamResultByTeamId(rTeamId);
                        if (rTeamId == dm.mFightListInfo.MyTeamID)
                        {
                            List<FightListInfo.HeroInfoRecord> myteam = dm.mFightListInfo.mMyTeamInfo;
                            for (int k = 0, max_k = myteam.Count; k < max_k; k++)
                            {
                                FightListInfo.HeroInfoRecord roleinfo = myteam[k];
                                if ((long)roleinfo.mGameRole.match_role.sid == Sid)
                                {
                                    rData.uid = roleinfo.mGameRole.match_role.uid;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            List<FightListInfo.HeroInfoRecord> otherTeam = dm.mFightListInfo.mOtherTeamInfo;
                            for (int k = 0, max_k = otherTeam.Count; k < max_k; k++)
                            {
                                FightListInfo.HeroInfoRecord roleinfo = otherTeam[k];
                                if ((long)roleinfo.mGameRole.match_role.sid == Sid)
                                {
                                    rData.uid = roleinfo.mGameRole.match_role.uid;
                                    break;
                                }
                            }
                        }
                        break;
                    }
                }
                // Every hero in mListBattleInfo gets a record, even when no entity matched.
                listGameRoleDataOnEnd.Add(rData);
            }
            #endregion
            return listGameRoleDataOnEnd;
        }

        /// <summary>
        /// 获取玩家战后结算表现
        /// </summary>
        /// <returns>玩家战后结算信息</returns>
        public CurBattleData GetCurBattleData()
        {
            // Rebuilds the client stats before reading the local player's ranks.
            SetBattleData();
            SetPerSonalData();
            return mPlayerCurResult;
        }

        /// <summary>
        /// 获取玩家战后结算表现（使用服务器拜访信息）
        /// </summary>
        /// <returns>玩家战后结算信息</returns>
        public CurBattleData GetCurBattleByServer()
        {
            // Fills the shared result from the server report with kills plus assists, damage,
            // damage taken and healing, each with the server's rank. Returns null when the report
            // or fight info is missing, after the shared list has already been cleared; returns
            // the empty list when no entry matches the local uid.
            if (mPlayerCurResult == null)
            {
                mPlayerCurResult = new CurBattleData();
                mPlayerCurResult.ListCurBattle = new List<CurBattle>();
            }

            mPlayerCurResult.ListCurBattle.Clear();

            FightListInfo mFightListInfo = SimpleSingleton<DataManager>.Instance.mFightListInfo;
            PbFullGameRole m_roleinfo = mFightListInfo.mMyRoleInfo;

            if (mRsp == null || mFightListInfo == null || m_roleinfo == null || mRsp.game_end_consistent_data == null || mRsp.game_end_consistent_data.game_end_role_data == null)
                return null;
            for (int i = 0; i < mRsp.game_end_consistent_data.game_end_role_data.Count; i++)
            {
                GameEndRoleData data = mRsp.game_end_consistent_data.game_end_role_data[i];
                if (data.uid == m_roleinfo.match_role.uid)
                {
                    mPlayerCurResult.ListCurBattle.Add(new CurBattle(DataType.KILL_NUM, (int)data.kill_and_assist, data.rank_kill_and_assist));
                    mPlayerCurResult.ListCurBattle.Add(new CurBattle(DataType.HIT_COEFF, (int)data.total_damage, data.rank_damage));
                    mPlayerCurResult.ListCurBattle.Add(new CurBattle(DataType.BEAR_HIT, (int)data.total_damaged, data.rank_damaged));
                    mPlayerCurResult.ListCurBattle.Add(new CurBattle(DataType.HEALING_COEFF, (int)data.total_cure, data.rank_heal));
                    break;
                }
            }
            return mPlayerCurResult;
        }

        /// <summary>
        /// 获取我方队伍战后数据
        /// </summary>
        /// <returns></returns>
        public List<BattleResutRankData> GetMyTeamBattleInfo()
        {
            // Builds both team lists from the server report on first use.
            if (mMyTeamBattleInfo == null)
            {
                SetTeamResultBattleByServer();
            }
            return mMyTeamBattleInfo;
        }

        /// <summary>
        /// 获取敌方队伍战后数据
        /// </summary>
        /// <returns></returns>
        public List<BattleResutRankData> GetOtherTeamBattleInfo()
        {
            // Same lazy build as the own-team getter, since one call fills both lists.
            if (mOtherTeamBattleInfo == null)
            {
                SetTeamResultBattleByServer();
            }
            return mOtherTeamBattleInfo;
        }

        /// <summary>
        /// 设置角色战后数据
        /// </summary>
        public void SetTeamResultBattleByServer()
        {
            // Splits every role in the report into own team or other team by comparing team_id
            // with MyTeamID, giving each six stat entries. If the report is missing, both lists
            // are left empty but non-null, so the getters do not try to rebuild them later.
            if (mMyTeamBattleInfo == null)
            {
                mMyTeamBattleInfo = new List<BattleResutRankData>();
            }
            if (mOtherTeamBattleInfo == null)
            {
                mOtherTeamBattleInfo = new List<BattleResutRankData>();
            }

            mMyTeamBattleInfo.Clear();
            mOtherTeamBattleInfo.Clear();

            if (mRsp == null || mRsp.game_end_consistent_data == null || mRsp.game_end_consistent_data.game_end_role_data == null)
                return;
            for (int i = 0; i < mRsp.game_end_consistent_data.game_end_role_data.Count; i++)
            {
                GameEndRoleData data = mRsp.game_end_consistent_data.game_end_role_data[i];
                BattleResutRankData t = new BattleResutRankData();
                t.heroId = (int)data.hero_id;
                t.Sid = (int)data.client_sid;
                t.skinId = (int)data.skin_id;
                t.CardId = (int)data.card_id;
                t.TalentLev = (int)data.talent_level;
                t.isMvp = data.is_mvp;
                t.IsKing = data.is_king;
                t.Talent_Id = data.talent_list;
                t.Game_Result = data.game_result;
                t.TrdtDamageToTower = data.damage_to_tower;

                t.ListBattleData = new List<BattleData>();
                // These entries use the stat codes that GetPlayerBattleDataBySid and the sort
                // methods match on.
                t.ListBattleData.Add(new BattleData((int)data.total_damage, DataType.HIT_COEFF));
                t.ListBattleData.Add(new BattleData((int)data.total_cure, DataType.HEALING_COEFF));
                t.ListBattleData.Add(new BattleData((int)data.kill_and_assist, DataType.KILL_NUM));
                t.ListBattleData.Add(new BattleData((int)data.assist, DataType.ASSIST_NUM));
                t.ListBattleData.Add(new BattleData((int)data.total_damaged, DataType.BEAR_HIT));
                t.ListBattleData.Add(new BattleData((int)data.death, DataType.DIED_NUM));

                if (data.team_id == SimpleSingleton<DataManager>.Instance.mFightListInfo.MyTeamID)
                {
                    mMyTeamBattleInfo.Add(t);
                }
                else
                {
                    mOtherTeamBattleInfo.Add(t);
                }
            }
        }

        /// <summary>
        /// 设置玩家个人排名
        /// </summary>
        /// <param name="id"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        CurBattleData GetCurPlayerData(int id, int index)
        {
            // Builds a new per-stat list for one sid in a fixed order: kills, deaths, assists,
            // damage, damage taken, healing, profession. Assists and profession are added only
            // when found, since the client entries carry no assist value.
            CurBattleData curResult = new CurBattleData();
            curResult.ListCurBattle = new List<CurBattle>();
            int CurSceneModeType = SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneModeType;
            int sid = id;
            curResult.Sid = id;
            curResult.ListCurBattle.Add(GetCurBattleByType(DataType.KILL_NUM, sid));
            curResult.ListCurBattle.Add(GetCurBattleByType(DataType.DIED_NUM, sid));
            CurBattle assistBattle = GetCurBattleByType(DataType.ASSIST_NUM, sid);
            if (assistBattle != null)
            {
                curResult.ListCurBattle.Add(assistBattle);
            }
            curResult.ListCurBattle.Add(GetCurBattleByType(DataType.HIT_COEFF, sid));
            curResult.ListCurBattle.Add(GetCurBattleByType(DataType.BEAR_HIT, sid));
            curResult.ListCurBattle.Add(GetCurBattleByType(DataType.HEALING_COEFF, sid));
            if (GetCurBattleByType(DataType.PROFESSION, sid) != null)
            {
                curResult.ListCurBattle.Add(GetCurBattleByType(DataType.PROFESSION, sid));
            }
            return curResult;
        }

        /// <summary>
        /// 获取玩家战绩
        /// </summary>
        /// <returns></returns>
        private void SetPerSonalData()
        {
            // Reuses the shared result object and clears it, then adds kills, damage, damage taken
            // and healing for the local player's sid. When there is no player entity it returns
            // with the list left empty.
            if (mPlayerCurResult == null)
            {
                mPlayerCurResult = new CurBattleData();
                mPlayerCurResult.ListCurBattle = new List<CurBattle>();
            }

            mPlayerCurResult.ListCurBattle.Clear();

            int CurSceneModeType = SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneModeType;
            // The sid comes from the local role info in the fight list, which is what the entries'
            // Sid fields hold.
            int sid = (int)SimpleSingleton<DataManager>.Instance.mFightListInfo.mMyRoleInfo.match_role.sid; //获取玩家的sid
            ViewEntity playerController = SimpleSingleton<VMCache>.Instance.GetPlayer();
            if (playerController == null)
                return;
            int playerUid = playerController.Uid;

            mPlayerCurResult.ListCurBattle.Add(GetCurBattleByType(DataType.KILL_NUM, sid));

            SortHeroProfession();

            mPlayerCurResult.ListCurBattle.Add(GetCurBattleByType(DataType.HIT_COEFF, sid));
            mPlayerCurResult.ListCurBattle.Add(GetCurBattleByType(DataType.BEAR_HIT, sid));
            mPlayerCurResult.ListCurBattle.Add(GetCurBattleByType(DataType.HEALING_COEFF, sid));
        }

        /// <summary>
        /// Orders mHeroProfession in place by Data, highest first, so positions can serve as
        /// PROFESSION ranks.
        /// </summary>
        private void SortHeroProfession()
        {
            if (mHeroProfession != null)
            {
                mHeroProfession.Sort(delegate (HeroProfession item1, HeroProfession item2)
                {
                    int value1 = 0;
                    int value2 = 0;
                    value1 = item1.Data;
                    value2 = item2.Data;

                    return value2 - value1;
                });
            }
        }

        /// <summary>
        /// 获取玩家某一项数据
        /// </summary>
        /// <param name="type">数据类型</param>
        /// <param name="sid">sid</param>
        /// <returns>数据</returns>
        private CurBattle GetCurBattleByType(int type, int sid)
        {
            // Re-sorts the shared list by this stat, then scans it for the sid. The rank is the
            // hero's position in that order, or 10 when the value is zero; for example damage
            // values 500, 300 and 0 give ranks 0, 1 and 10. PROFESSION reads its rank from
            // mHeroProfession instead. Returns null when the sid or the stat is absent.
            List<BattleResutRankData> listResult = SortListByType(type);
            CurBattle CurData;
            if (type == DataType.PROFESSION)
            {
                for (int i = 0; i < mHeroProfession.Count; i++)
                {
                    HeroProfession profession = mHeroProfession[i];
                    if (profession.sId == sid)
                    {
                        if (profession.Data == 0)
                        {
                            CurData = new CurBattle(type, profession.Data, 10);
                        }
                        else
                        {
                            CurData = new CurBattle(type, profession.Data, i);
                        }
                        return CurData;
                    }
                }
            }
            else
            {
                for (int i = 0; i < listResult.Count; i++)
                {
                    if (listResult[i].Sid == sid)
                    {
                        List<BattleData> listCurData = listResult[i].ListBattleData;
                        for (int j = 0, max_j = listCurData.Count; j < max_j; j++)
                        {
                            BattleData listdata = listCurData[j];
                            if (listdata.DataType == type)
                            {
                                if (listdata.Data == 0)
                                {
                                    CurData = new CurBattle(type, listdata.Data, 10);
                                }
                                else
                                {
                                    CurData = new CurBattle(type, listdata.Data, i);
                                }
                                return CurData;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 通过类型排序
        /// </summary>
        /// <param name="Type">类型</param>
        /// <returns></returns> 
        private List<BattleResutRankData> SortListByType(int Type)
        {
            // Rebuilds when the sort list is empty, then sorts it in place by the given stat,
            // highest first; a hero without that stat counts as 0. The returned list is the shared
            // field, so its order changes with every call.
            if (mListBattleInfoForSort == null || mListBattleInfoForSort.Count == 0)
            {
                SetBattleData();
            }
            List<BattleResutRankData> listResult = mListBattleInfoForSort;
            if (listResult.Count > 0)
            {
                listResult.Sort(delegate (BattleResutRankData item1, BattleResutRankData item2)
                {
                    int value1 = 0;
                    int value2 = 0;
                    List<BattleData> battlelist1 = item1.ListBattleData;

                    for (int i = 0, max_i = battlelist1.Count; i < max_i; i++)
                    {
                        BattleData data = battlelist1[i];
                        if (data.DataType == Type)
                        {
                            value1 = data.Data;
                            break;
                        }
                    }
                    List<BattleData> battlelist2 = item2.ListBattleData;
                    for (int i = 0, max_i = battlelist2.Count; i < max_i; i++)
                    {
                        BattleData data = battlelist2[i];
                        if (data.DataType == Type)
                        {
                            value2 = data.Data;
                            break;
                        }
                    }

                    // Returning value2 minus value1 puts larger values first.
                    return value2 - value1;
                });
            }
            return listResult;
        }

        /// <summary>
        /// 获取排序后的玩家战绩数据
        /// </summary>
        /// <returns></returns>
        private void SetBattleData()
        {
            // Creates the work lists on first use; they are cleared and refilled on each call.
            if (mListBattleInfo == null)
            {
                mListBattleInfo = new List<BattleResutRankData>();
            }
            if (listData == null)
            {
                listData = new List<DataHelper>();
            }
            if (mHeroProfession == null)
            {
                mHeroProfession = new List<HeroProfession>();
            }
            if (mListBattleInfoForSort == null)
            {
                mListBattleInfoForSort = new List<BattleResutRankData>();
            }

            GameViewData vd = SimpleSingleton<VMCache>.Instance.ViewData;
            ViewEntity mainPlayer = vd.Player;
            // Returns before the clearing below when view data is missing, so the previous
            // contents stay in place.
            if (vd == null || mainPlayer == null || mainPlayer.Model == null) return;
            int teamId = mainPlayer.Model.TeamId;
            XFragmentList<ViewEntity> view = vd.mViewEntitiesList;
            XList<ViewEntity> List1 = new XList<ViewEntity>();
            XList<ViewEntity> List2 = new XList<ViewEntity>();

            mListBattleInfo.Clear();
            listData.Clear();
            mHeroProfession.Clear();
            mListBattleInfoForSort.Clear();

            // Only hero entities are kept, split into the main player's team and the rest;
            // own-team heroes are processed first.
            for (int i = 0, max_i = view.Count; i < max_i; i++)
            {
                ViewEntity v = view[i];
                if (v.Model.EntityType != E_KernalEntityType.HERO) continue;
                if (v.Model.TeamId == teamId)
                {
                    List1.Add(v);
                }
                else
                {
                    List2.Add(v);
                }
            }

            for (int i = 0, max_i = List1.Count; i < max_i; i++)
            {
                ViewEntity player = List1[i];
                CalculateBattleInfoData(player, 1);
            }
            for (int i = 0, max_i = List2.Count; i < max_i; i++)
            {
                ViewEntity player = List2[i];
                CalculateBattleInfoData(player, 2);
            }

            if (mListBattleInfo.Count > 0)
            {
                // Orders by SumData, highest first; ties fall back to the difference of hash codes
                // so that entries with equal sums still get an order.
                mListBattleInfo.Sort(delegate (BattleResutRankData item1, BattleResutRankData item2)
                {
                    if (item1.SumData != item2.SumData)
                    {
                        return item2.SumData - item1.SumData;
                    }
                    else
                    {
                        return item1.GetHashCode() - item2.GetHashCode();
                    }
                });
            }
        }

        /// <summary>
        /// 计算队伍信息
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private void CalculateBattleInfoData(ViewEntity entity, int type)
        {
            // Reads one hero's kills, deaths, damage taken, damage dealt and healing from the
            // entity, takes the sid from the match record and Index from the entity uid, and adds
            // the same entry to both work lists. Heroes without a match record are skipped.
            BattleResutRankData Data = new BattleResutRankData();
            Data.ListBattleData = new List<BattleData>();
            if (entity == null)
            {
                return;
            }

            MatchHeroInfo.Record record = SimpleSingleton<VMCache>.Instance.GetMatchHeroInfoByUid(entity.Model.Uid);
            if(record == null)
                return;

            int heroId = (int)record.BattleInfo.hero_id;
            int Sid = record.ID;
            // The skin comes from the fight list by sid, not from the entity.
            int skinId = (int)SimpleSingleton<DataManager>.Instance.mFightListInfo.GetHeroEquieSkinIdBySid(Sid);

            Data.heroId = heroId;
            Data.skinId = skinId;
            Data.Sid = Sid;
            Data.Index = entity.Model.Uid;
            HeroUiInfo uiInfo = entity.Model.UiInfo;
            int killnum = uiInfo.TotalKilledCount;
            int DeadNum = uiInfo.TotalDeadCount;
            Data.ListBattleData.Add(new BattleData(killnum, DataType.KILL_NUM));
            Data.ListBattleData.Add(new BattleData(DeadNum, DataType.DIED_NUM));

            HeroInfoRecord tRecord = entity.Model.HeroinfoRecord;
            Data.ListBattleData.Add(new BattleData(tRecord.HurtTotal, DataType.BEAR_HIT));                           //--伤害
            Data.ListBattleData.Add(new BattleData(tRecord.HitTotal, DataType.HIT_COEFF));                           //--输出
            Data.ListBattleData.Add(new BattleData(tRecord.CureTotal, DataType.HEALING_COEFF));

            //--职业系数处理
            listData.Add(new DataHelper(Sid, new BattleData(tRecord.HitHeroTotal, DataType.HIT_HERO)));
            listData.Add(new DataHelper(Sid, new BattleData(tRecord.HitBastionTotal, DataType.HIT_OTHER)));

            mListBattleInfo.Add(Data);
            mListBattleInfoForSort.Add(Data);
        }

        /// <summary>
        /// 获取玩家某个属性数据
        /// </summary>
        /// <param name="sid">sid</param>
        /// <param name="type">数据类型</param>
        /// <returns>战绩数据</returns>
        public int GetPlayerBattleDataBySid(int sid, int type)
        {
            // Rebuilds when empty. The scan keeps the last entry with a matching sid, and 0 is
            // returned when the sid or the stat type is missing.
            BattleResutRankData battleData = null;
            if (mListBattleInfo == null || mListBattleInfo.Count == 0)
            {
                SetBattleData();
            }
            for (int i = 0, max_i = mListBattleInfo.Count; i < max_i; i++)
            {
                BattleResutRankData data = mListBattleInfo[i];
                if (data.Sid == sid)
                {
                    battleData = data;
                }
            }
            if (battleData != null)
            {
                List<BattleData> listBattleData = battleData.ListBattleData;
                for (int i = 0, max_i = listBattleData.Count; i < max_i; i++)
                {
                    BattleData data = listBattleData[i];
                    if (data.DataType == type)
                    {
                        return data.Data;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// 获取角色特点烙印
        /// </summary>
        /// <param name="sid"></param>
        /// <returns></returns>
        public int GetIndividualityDataBySid(int sid, out string note)
        {
            // Returns the first individuality value, with the description for SKILL1DATA passed
            // out through note.
            int firstData = GetPlayerBattleDataBySid(sid, DataType.SKILL1DATA);
            int secondData = GetPlayerBattleDataBySid(sid, DataType.SKILL2DATA);
            int Type = DataType.SKILL1DATA;
            int Data = firstData;
            note = GetDescInfoByDataType(Type, sid);
            return Data;
        }

        /// <summary>
        /// 获取玩家MVP排名
        /// </summary>
        /// <param name="sId">sid</param>
        /// <returns></returns>
        public int GetMvpRankBySid(int sId, out int Score)
        {
            // Reads the position in the SumData order without rebuilding, so SetBattleData must
            // already have filled mListBattleInfo. Example: a sid at index 2 returns 2 with its
            // SumData as the score; a sid that is not found returns -1 with score 0.
            int RankIndex = -1;
            Score = 0;
            for (int i = 0; i < mListBattleInfo.Count; ++i)
            {
                BattleResutRankData data = mListBattleInfo[i];
                if (data.Sid == sId)
                {
                    RankIndex = i;
                    Score = data.SumData;
                    break;
                }
            }
            return RankIndex;
        }

        /// <summary>
        /// 获取MVP信息
        /// </summary>
        /// <returns>MVP信息</returns>
        public BattleResutRankData GetMVP()
        {
            // Rebuilds when empty and returns the top SumData entry, or null when there are no
            // heroes.
            if (mListBattleInfo == null || mListBattleInfo.Count == 0)
            {
                SetBattleData();
            }
            if (mListBattleInfo.Count > 0)
            {
                return mListBattleInfo[0];
            }
            return null;
        }

        /// <summary>
        /// 获取类型描述信息
        /// </summary>
        /// <param name="type">类型</param>
        /// <returns>描述信息</returns>
        public string GetDescInfoByDataType(int type, int sid)
        {
            // Sum, damage and healing map to localized strings by id, the two skill types go
            // through GetSkillType, and any other type gives an empty string.
            string info = string.Empty;
            switch (type)
            {
                case DataType.SUM:
                    info = ExtensionMethods.GetStringById(980);
                    break;
                case DataType.HIT_COEFF:
                    info = ExtensionMethods.GetStringById(981);
                    break;
                case DataType.HEALING_COEFF:
                    info = ExtensionMethods.GetStringById(982);
                    break;
                case DataType.SKILL1DATA:
                case DataType.SKILL2DATA:
                    info = GetSkillType(sid, type);
                    break;
                default:
                    break;
            }
            return info;
        }

        /// <summary>
        /// 获取技能描述信息
        /// </summary>
        /// <param name="heroSid">英雄的Sid</param>
        /// <param name="skillType">技能的类型</param>
        /// <returns>技能描述信息</returns>
        private string GetSkillType(int heroSid, int skillType)
        {
            //获取当前英雄的信息
            FightListInfo.HeroInfoRecord hComponent = SimpleSingleton<DataManager>.Instance.mFightListInfo.FindHeroInfo((uint)heroSid);
            // An unknown sid gives an empty string.
            if (hComponent == null)
            {
                return string.Empty;
            }
            string result = string.Empty;
            TBL.X_BattleData.Data.Values val = null;
            //获取当前英雄的Id
            int heroId = (int)hComponent.mBattleGameoRole.hero_id;
            //根据当前的英雄的类型来判定是普通玩家还是ai
            if (hComponent.mGameRole.match_role.role_type == 1)
            {
                // The mode-specific key combines hero id and scene mode type; for example hero 12
                // in mode 3 gives 1203. When role_type is not 1 or that row is missing, the row
                // keyed by the plain hero id is used.
                int nKey = heroId * 100 + SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneModeType;
                TBL.X_BattleData.Data.map.TryGetValue(nKey, out val);
            }
            if (val == null)
                TBL.X_BattleData.Data.map.TryGetValue(heroId, out val);
            if (val != null)
            {
                int type = -1;
                int skillId = 0;

                //技能类型
                if (skillType == DataType.SKILL1DATA)
                {
                    // Slot 0 of the individuality arrays belongs to SKILL1DATA and slot 1 to
                    // SKILL2DATA; any other type leaves type -1 and skill id 0.
                    type = val.individuality_type[0];
                    skillId = val.individuality_skill_id[0];
                }
                else if (skillType == DataType.SKILL2DATA)
                {
                    type = val.individuality_type[1];
                    skillId = val.individuality_skill_id[1];
                }
                //获得技能类型的内容
                if (type == 0)
                {
                    result = ExtensionMethods.GetStringById(986);
                }
                else if (type == 1)
                {
                    result = ExtensionMethods.GetStringById(987);
                }
                else if (type == 2)
                {
                    result = ExtensionMethods.GetStringById(988);
                }
                //获取技能Id
                TBL.X_Skill.Data.Values valSkill;
                // When the skill exists in the skill table, the text becomes the skill name with
                // the type label in parentheses; otherwise only the type label, possibly empty, is
                // returned.
                if (TBL.X_Skill.Data.map.TryGetValue(skillId, out valSkill))
                {
                    result = UIGlobalFunction.Instance.GetSkillNameById(skillId) + "(" + result + ")";
                }

            }
            return result;
        }
        #endregion

        #region MVP

        /// <summary>
        /// MVP 队伍信息
        /// </summary>
        /// <param name="isMyteam"></param>
        /// <returns></returns>
        public List<TeamMateCurState> GetTeamMateInfo(bool isMyteam, out int KillNum)
        {
            // Delegates to SetTeamMateInfo; KillNum receives the selected team's total kills.
            return SetTeamMateInfo(isMyteam, out KillNum);
        }


        /// <summary>
        /// 设置玩家表现
        /// </summary>
        /// <param name="isMyTeam">获取MVP的方式</param>
        /// <returns>玩家表现信息</returns>
        private List<TeamMateCurState> SetTeamMateInfo(bool isMyTeam, out int KillNum)
        {
            // Collects hero entities on the main player's team or on the other teams, depending on
            // isMyTeam, and builds a snapshot for each, adding each hero's TotalKilledCount to
            // KillNum. Returns null with KillNum 0 when the view data or the main player is
            // missing.
            XList<ViewEntity> heroList = new XList<ViewEntity>();
            List<TeamMateCurState> talentList = new List<TeamMateCurState>();
            GameViewData vd = SimpleSingleton<VMCache>.Instance.ViewData;
            ViewEntity mainPlayer = vd.Player;
            KillNum = 0;

            if (vd == null || mainPlayer == null || mainPlayer.Model == null) return null;
            XFragmentList<ViewEntity> view = vd.mViewEntitiesList;
            int teamId = mainPlayer.Model.TeamId;
            for (int i = 0, max_i = view.Count; i < max_i; i++)
            {
                ViewEntity v = view[i];
                if (v.Model.EntityType != E_KernalEntityType.HERO) continue;
                if (v.Model.TeamId == teamId && !isMyTeam) continue;
                if (v.Model.TeamId != teamId && isMyTeam) continue;
                heroList.Add(v);
            }
            for (int i = 0; i < heroList.Count; i++)
            {
                ViewEntity v = heroList[i];
                if (v != null)
                {
                    MatchHeroInfo.Record record = SimpleSingleton<VMCache>.Instance.GetMatchHeroInfoByUid(v.Model.Uid);
                    // A hero without a match record ends the loop, so any heroes after it are left
                    // out of both the list and the kill total.
                    if (record == null)
                        break;
                    int heroId = (int)record.BattleInfo.hero_id;
                    bool isDead = v.Model.IsDead;
                    int cardId = (int)record.BattleInfo.card_id;
                    HeroUiInfo uiInfo = v.Model.UiInfo;
                    // The talent level is the entity's current level, and the learned talent
                    // record is copied element by element into a uint list.
                    int TalentLev = v.Model.UiInfo.CurLevel;
                    int[] learnedTalent = v.Model.UiInfo.TalentsInfo.TalentLearnedRecord;
                    List<uint> listTalent = new List<uint>();
                    for (int j = 0, max_j = learnedTalent.Length; j < max_j; j++)
                    {
                        listTalent.Add((uint)learnedTalent[j]);
                    }
                    string playerName = SimpleSingleton<DataManager>.Instance.mFightListInfo.GetPlayerNameById(record.ID);
                    bool isking = record.SvrInfo.match_role.role_type == 1;
                    talentList.Add(new TeamMateCurState(heroId, TalentLev, cardId, record.ID, isDead, playerName, isking, listTalent));
                    KillNum += uiInfo.TotalKilledCount;
                }
            }

            return talentList;
        }
        #endregion

        #region 内存回收

        /// <summary>
        /// Keeps the cleanup from running twice.
        /// </summary>
        private bool mDisposed = false;
        /// <summary>
        /// Runs once. It calls the base cleanup and removes the two handlers registered in
        /// InitEvent, checking that the notifier and the network bridge still exist. Then it
        /// releases the pending timeout handle and every work list through TryDispose, storing the
        /// returned values, and drops the report references.
        /// </summary>
        public override void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;

                base.Dispose();

                if (PanelEvents.notifier != null)
                {
                    PanelEvents.notifier.Remove("PANEL_BATTLE_RESULT_RANK_OPEN", OnOpen);
                }
                if(SimpleSingleton<BridgeZone>.HasInstance())
                {
                    SimpleSingleton<BridgeZone>.Instance.Remove((ushort)E_NetZoneCmd.CLIENT_GAME_FINAL_REPORT, OnClientGameFinalReport);
                }
                ShowPersonalRsultLaterTimeoutInfo = DisposeExt.TryDispose(ShowPersonalRsultLaterTimeoutInfo);

                mRsp = null;

                mListBattleInfo = DisposeExt.TryDispose<BattleResutRankData>(mListBattleInfo);
                mListBattleInfoForSort = DisposeExt.TryDispose<BattleResutRankData>(mListBattleInfoForSort);
                mMyTeamBattleInfo = DisposeExt.TryDispose<BattleResutRankData>(mMyTeamBattleInfo);
                mOtherTeamBattleInfo = DisposeExt.TryDispose<BattleResutRankData>(mOtherTeamBattleInfo);
                req = null;

                listData = DisposeExt.TryDispose<DataHelper>(listData);
                mHeroProfession = DisposeExt.TryDispose<HeroProfession>(mHeroProfession);
                mPlayerCurResult = DisposeExt.TryDispose<CurBattleData>(mPlayerCurResult);
            }
        }
        #endregion
    }
}
