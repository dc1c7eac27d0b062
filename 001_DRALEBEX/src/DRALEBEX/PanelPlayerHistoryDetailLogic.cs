/*
 * Turns a game-record response from the server into a two-team summary and opens the battle
 * history panel to show it. When the record response reports success, SetBattleDataList refills
 * the single HistoryBattleData held by the logic, and then Active shows the panel, which can read
 * the result through GetTeamData or GetHistoryData. A failed response shows an error tip instead.
 * The data object and its two lists are created on first use, then cleared and reused for every
 * later response, so only the latest record is kept.
 */
using System.Collections.Generic;
using DRALEBEX;
using ProtoBuf;
using proto;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// One game's record, split into two teams; SetBattleDataList fills it.
    /// </summary>
    public class HistoryBattleData
    {
        /// <summary>
        /// Holds players whose team id matches the first record entry's team id; every other player
        /// goes into mOtherTeamDataList.
        /// </summary>
        public List<BattleResutRankData> mMyTeamdDataList;
        public List<BattleResutRankData> mOtherTeamDataList;

        public int GameMode;//游戏模式
        /// <summary>
        /// Filled from the response's begin_time and end_time, cast to int.
        /// </summary>
        public int GameBrginTime;//开始时间
        public int GameEndTime;//结束时间

        public int WinTeamID;
    }

    public class PanelPlayerHistoryDetailLogic : BasePanelLogic
    {
        #region Data

        /// <summary>
        /// Stays null until the first successful response, and GetTeamData reads its lists without
        /// a check, so GetTeamData must not run before data has arrived.
        /// </summary>
        private HistoryBattleData mBattleData = null;
        #endregion

        #region init
        #region BasePanel
        public PanelPlayerHistoryDetailLogic()
        {
        }

        public override void Active()
        {
            mView = UIPanelManager.ShowPanel(UI_PANEL_NAME.PANEL_HISTORY_BATTLE, null);
        }

        public override void InitEvent()
        {
            SimpleSingleton<BridgeZone>.Instance.Regist((int)E_NetZoneCmd.GET_GAME_RECORD_BY_UNIVERSAL_ID_RSP, OnGetHistoryDetailInfo);
        }

        private void RemoveEvent()
        {
            SimpleSingleton<BridgeZone>.Instance.Remove((int)E_NetZoneCmd.GET_GAME_RECORD_BY_UNIVERSAL_ID_RSP, OnGetHistoryDetailInfo);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        #endregion

        #region IDispose

        private bool mIsDispose = false;

        /// <summary>
        /// The flag makes a repeated Dispose return before base.Dispose and RemoveEvent run again.
        /// </summary>
        public override void Dispose()
        {
            if (!mIsDispose)
            {
                mIsDispose = true;
            }
            else
            {
                return;
            }
            base.Dispose();
            RemoveEvent();
        }
        #endregion

        #endregion

        #region method called by owner
        private void OnGetHistoryDetailInfo(ProtoBuf.IExtensible rsp)
        {
            GetGameRecordByUniversalIDRsp msg = rsp as GetGameRecordByUniversalIDRsp;
            if (msg != null)
            {
                // The data is set before Active, so the panel finds it already filled when it
                // opens.
                if (msg.ret.ret == (int)proto.RET.Ret.SUCCESS)
                {
                    SetBattleDataList(msg);
                    HistoryBattleData temp = mBattleData;
                    Active();
                }
                else
                {                
                    // On failure the stored battle data is left as it was, and the panel is not
                    // opened.
                    UIPanelManager.ShowTipsWithText(msg.ret.GetErrorNoteStringById());
                }
            }
        }

        private void SetBattleDataList(GetGameRecordByUniversalIDRsp Rsp)
        {
            if(mBattleData == null)
            {
                mBattleData = new HistoryBattleData();
            }
            if (mBattleData.mMyTeamdDataList == null)
            {
                mBattleData.mMyTeamdDataList = new List<BattleResutRankData>();
            }

            if (mBattleData.mOtherTeamDataList == null)
            {
                mBattleData.mOtherTeamDataList = new List<BattleResutRankData>();
            }

            // Both lists are cleared before refilling, so players from an earlier record cannot
            // remain.
            mBattleData.mMyTeamdDataList.Clear();
            mBattleData.mOtherTeamDataList.Clear();

            mBattleData.GameBrginTime = (int)Rsp.game_data.begin_time;
            mBattleData.GameEndTime = (int)Rsp.game_data.end_time;
            mBattleData.GameMode = (int)Rsp.game_data.game_mode;
            mBattleData.WinTeamID = Rsp.game_data.win_team_id;

		    List<RecordConsistentData> rcdList =  Rsp.game_data.record_consistent_data;
            // An empty record list leaves both team lists empty, while the header fields are still
            // updated.
            if (rcdList.Count > 0)
            {
                // The team of the first entry counts as "my team". If the first entry has team 2,
                // every team-2 player goes to the my-team list and team-1 players go to the other
                // list.
                uint myTemadId = rcdList[0].game_end_role_data.team_id;

                for (int i=0,size = rcdList.Count; i < size; i++)
                {
                    RecordConsistentData dataTemp = rcdList[i];
                    GameEndRoleData gameEndData = dataTemp.game_end_role_data;

                    BattleResutRankData battleData = new BattleResutRankData();

                    battleData.teamId = (int)gameEndData.team_id;             
                    battleData.heroId = (int)gameEndData.hero_id;
                    battleData.Sid = (int)gameEndData.client_sid;
                    battleData.skinId = (int)gameEndData.skin_id;
                    battleData.CardId = (int)gameEndData.card_id;
                    battleData.TalentLev = (int)gameEndData.talent_level;
                    battleData.isMvp = gameEndData.is_mvp;
                    battleData.IsKing = gameEndData.is_king;
                    battleData.Talent_Id = gameEndData.talent_list;
                    battleData.UserId = gameEndData.uid;
                    battleData.Name = dataTemp.name;
                    battleData.IsReject = dataTemp.reject_friend;

                    battleData.Game_Result = gameEndData.game_result;
                    battleData.TrdtDamageToTower = gameEndData.damage_to_tower;

                    // Six stats are stored, each paired with a fixed number: damage 1, cure 2,
                    // kill and assist 7, assist 10, damage taken 6, death 11. Each value is cast
                    // to int.
                    battleData.ListBattleData = new List<BattleData>();
                    battleData.ListBattleData.Add(new BattleData((int)gameEndData.total_damage, 1));
                    battleData.ListBattleData.Add(new BattleData((int)gameEndData.total_cure,2));
                    battleData.ListBattleData.Add(new BattleData((int)gameEndData.kill_and_assist, 7));
                    battleData.ListBattleData.Add(new BattleData((int)gameEndData.assist, 10));
                    battleData.ListBattleData.Add(new BattleData((int)gameEndData.total_damaged,6));//总承伤
                    battleData.ListBattleData.Add(new BattleData((int)gameEndData.death, 11));//死亡

                    // The raw uint team ids are compared here, not the int copy in
                    // battleData.teamId.
                    if (gameEndData.team_id == myTemadId)
                    {
                        mBattleData.mMyTeamdDataList.Add(battleData);
                    }
                    else
                    {
                        mBattleData.mOtherTeamDataList.Add(battleData);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the live list, so callers see later refills and clears.
        /// </summary>
        public List<BattleResutRankData> GetTeamData(bool isMyTeam)
        {
            return isMyTeam ? mBattleData.mMyTeamdDataList : mBattleData.mOtherTeamDataList;
        }

        public HistoryBattleData GetHistoryData()
        {
            return mBattleData;
        }

        #endregion
    }
}
