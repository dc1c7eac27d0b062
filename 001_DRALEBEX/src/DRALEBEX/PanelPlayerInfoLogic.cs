/*
 * Drives the player-info panel by keeping one pooled PlayerInfoData that describes either the
 * local player or another player, filling it and then showing the panel view. The record is filled
 * either from local DataManager data or from a server role-info response. InitEvent registers
 * panel events and server message handlers, and RemoveEvent drops the same set; Dispose calls
 * RemoveEvent once. Name and head-change responses update the view or record only when the panel
 * is open or showing the local player. Records come from a static pool, and OnDestroy returns the
 * current one.
 */
using proto;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class PanelPlayerInfoLogic : BasePanelLogic
    {

        /// <summary>
        /// The record the view shows in both modes; GetPlayerInfo hands out this same instance, so
        /// later updates are visible in place.
        /// </summary>
        private PlayerInfoData mPlayerInfo;
        /// <summary>
        /// Last successful role-info response, kept only to fill mPlayerInfo.
        /// </summary>
        private proto.PbRoleInfo mOtherInfo;

        private bool mDisposed;
        public PanelPlayerInfoLogic()
        {

        }

        public override void Active()
        {
            // Called each time the panel opens, after mPlayerInfo has been filled.
            mView = UIPanelManager.ShowPanel("PanelPlayerInfoView", null);
        }

        public override void InitEvent()
        {
            // Every registration here has a matching removal in RemoveEvent; keep the two lists
            // paired.
            PanelEvents.notifier.Regist("PANEL_OPEN_PLAYERINFO", OnOpen);
            BridgeZone.Instance.Regist(131079u, OnGetOtherInfoRsp);
            BridgeZone.Instance.Regist(131363u, OnSetNameRsp);
            BridgeZone.Instance.Regist(131381u, OnChangeHead);
            PanelEvents.notifier.Regist("UPDATE_PLAYER_INFO", OnUpdatePlayerInfo);
            BridgeZone.Instance.Regist(131410u, OnUseBattleEffectRsp);
        }

        public void RemoveEvent()
        {
            PanelEvents.notifier.Remove("PANEL_OPEN_PLAYERINFO", OnOpen);
            BridgeZone.Instance.Remove(131079u, OnGetOtherInfoRsp);
            BridgeZone.Instance.Remove(131363u, OnSetNameRsp);
            BridgeZone.Instance.Remove(131381u, OnChangeHead);
            PanelEvents.notifier.Remove("UPDATE_PLAYER_INFO", OnUpdatePlayerInfo);
            BridgeZone.Instance.Remove(131410u, OnUseBattleEffectRsp);
        }

        public override void Dispose()
        {
            if(mDisposed)
            {
                return;
            }
            mDisposed = true;
            base.Dispose();
            RemoveEvent();
            mPlayerInfo = null;
            mOtherInfo = null;
        }

        /// <summary>
        /// Returns the pooled PlayerInfoData, if any, and clears the field so a later open takes
        /// a fresh instance from the pool.
        /// </summary>
        public override void OnDestroy()
        {
         
            if (mPlayerInfo != null)
            {
                mPlayerInfo.Release();
                mPlayerInfo = null;
            }
            base.OnDestroy();
        }


        public override void Update()
        {
            base.Update();
        }

        /// <summary>
        /// Self view: refresh from local data, then show.
        /// </summary>
        private void  OnOpen(ref EventArguments e)
        {
            SetMyselfPlayerInfo();
            
            Active();
        }

        private void OnGetOtherInfoRsp(IExtensible rsp)
        {
            var rspData = rsp as GetUserInfoRsp;
            // The cooldown is cleared whether or not the lookup succeeded.
            ReqCDTool.Instance.DeleteCD(131078u);
            // Only a successful response with role data replaces mOtherInfo and opens the panel;
            // otherwise nothing is shown.
            if(rspData != null && rspData.ret.ret == 0 && rspData.role_info != null)
            {
                mOtherInfo = rspData.role_info;
                SetOtherPlayerInfo();
                Active();
            }
        }

        private void OnSetNameRsp(IExtensible rsp)
        {
            var rspData = rsp as SetNameRsp;
            if (rspData != null && rspData.ret.ret == 0)
            {
                var panelView = mView as PanelPlayerInfoView;
                // The view is told only when it exists and is open.
                if(panelView != null && panelView.IsOpen())
                {
                    panelView.OnSetNameSuccess();
                }
            }
        }

        /// <summary>
        /// Level exp keeps its old value when the level has no row in the level table.
        /// </summary>
        private void  SetMyselfPlayerInfo()
        {
            if (mPlayerInfo == null)
            {
                // Reuses the existing record; the first use takes one from the pool.
                mPlayerInfo = PlayerInfoData.Get();
            }
            var playerInfo = DataManager.Instance.PlayerInfo;
            if (playerInfo != null)
            {
                mPlayerInfo.PlayerNowExp = playerInfo.GetCurExp();
                mPlayerInfo.PlayerLev = playerInfo.GetPlayerCurLevel();
                TBL.X_Level.Data.Values toLevLvStructInfo;
                if (TBL.X_Level.Data.map.TryGetValue(mPlayerInfo.PlayerLev, out toLevLvStructInfo))
                {
                    mPlayerInfo.PlayerLevExp = toLevLvStructInfo.exp;
                }
                mPlayerInfo.IsPlayerSelf = true;
                mPlayerInfo.PlayerName = playerInfo.GetPlayerName();
                mPlayerInfo.PlayerRankLevle = playerInfo.GetPlayerCurRankLevel();
                mPlayerInfo.PlayerRankStar = playerInfo.GetPlayerStar();
                mPlayerInfo.PlayerHeadId = playerInfo.GetPlayerHeadId();
                mPlayerInfo.PlayerGameRecord = playerInfo.GetGmaeRecord();
                mPlayerInfo.IsGrandMaster = DataManager.Instance.PlayerInfo.IsGrandMaster();

                var dm = DataManager.Instance;
                // Afterwards CurPlayerInfoUid equals the local UID, which SetOtherPlayerInfo
                // compares against.
                dm.GlobalData.CurPlayerInfoUid = dm.PlayerInfo.GetMyUID();
            }
        }

        /// <summary>
        /// Sections missing from the response leave their fields as the previous fill set them.
        /// </summary>
        private void SetOtherPlayerInfo()
        {
            if (mPlayerInfo == null)
            {
                mPlayerInfo = PlayerInfoData.Get();
            }
            if(mOtherInfo != null)
            {
                ulong playerMyUid = DataManager.Instance.PlayerInfo.GetMyUID();
                ulong curShowUid = DataManager.Instance.GlobalData.CurPlayerInfoUid;
                // Self status comes from CurPlayerInfoUid, not from anything in the response.
                mPlayerInfo.IsPlayerSelf = playerMyUid == curShowUid;
                var basicInfo = mOtherInfo.basic_info;
                if(basicInfo != null)
                {
                    mPlayerInfo.PlayerNowExp = basicInfo.exp;
                    mPlayerInfo.PlayerLev = basicInfo.level;
                    TBL.X_Level.Data.Values toLevLvStructInfo;
                    if (TBL.X_Level.Data.map.TryGetValue(mPlayerInfo.PlayerLev, out toLevLvStructInfo))
                    {
                        mPlayerInfo.PlayerLevExp = toLevLvStructInfo.exp;
                    }
                }
                var descInfo = mOtherInfo.desc_info;
                if(descInfo != null)
                {
                    mPlayerInfo.PlayerName = descInfo.name;
                    mPlayerInfo.PlayerHeadId = (int)descInfo.image_id;
                }
                var rankInfo = mOtherInfo.rank_info;
                if(rankInfo != null)
                {
                    mPlayerInfo.PlayerRankLevle = rankInfo.level;
                    mPlayerInfo.PlayerRankStar = rankInfo.star;
                    mPlayerInfo.IsGrandMaster = rankInfo.is_grand_master;
                }
                var gameInfo = mOtherInfo.game_info;
                if(gameInfo != null && gameInfo.game_record_list != null)
                {
                    // The response's own list is sorted in place, newest first. Example:
                    // begin_times 100 and 250 give 250 - 100 = 150, so the 250 record comes first.
                    mPlayerInfo.PlayerGameRecord = gameInfo.game_record_list;
                    mPlayerInfo.PlayerGameRecord.Sort((PbGameRecord item1, PbGameRecord item2) =>
                        {
                            return (int)(item2.begin_time - item1.begin_time);
                        });
                }
            }
        }

        public PlayerInfoData GetPlayerInfo()
        {
            return mPlayerInfo;
        }

        private void OnChangeHead(IExtensible e)
        {
            var rspData = e as SetImageRsp;
            if(rspData != null && rspData.ret.ret == 0)
            {
                // The head id is refreshed only while the panel shows the local player.
                if(mPlayerInfo != null && mPlayerInfo.IsPlayerSelf)
                {
                    mPlayerInfo.PlayerHeadId = DataManager.Instance.PlayerInfo.GetPlayerHeadId();
                }
            }
        }

        private void OnUpdatePlayerInfo(ref EventArguments e)
        {
            // Another player's data is left untouched; only a self view is refreshed and redrawn.
            if(mPlayerInfo != null && mPlayerInfo.IsPlayerSelf == true)
            {
                SetMyselfPlayerInfo();
                if (mView != null && mView.IsOpen())
                {
                    (mView as PanelPlayerInfoView).Update();
                }
            }
        }

        /// <summary>
        /// Shows the same success tip as a use-effect response when ret is 0.
        /// </summary>
        private void OnTouchRsp(IExtensible rsp)
        {
            var rspData = rsp as TouchRsp;
            if(rspData.ret.ret == 0)
            {
                UIPanelManager.ShowTipsWithText(30211.GetStringById());
            }
        }

        /// <summary>
        /// Success shows a fixed tip, and any other outcome shows the error text from the
        /// response's result.
        /// </summary>
        private void OnUseBattleEffectRsp(IExtensible rsp)
        {
            var rspData = rsp as MainUseEffectRsp;
            if(rspData != null && rspData.ret.ret == 0)
            {
                UIPanelManager.ShowTipsWithText(30211.GetStringById());
            }
            else
            {
                UIPanelManager.ShowTipsWithText(rspData.ret.GetErrorNoteStringById());
            }
        }
    }

    /// <summary>
    /// Plain data record for the panel, recycled through s_Pool.
    /// </summary>
    public class PlayerInfoData
    {
        public int PlayerLev;
        public int PlayerNowExp;
        public int PlayerLevExp;
        public string PlayerName;
        public string PlayerId;
        public int PlayerHeadId;
        public int PlayerRankLevle;
        public int PlayerRankStar;
        public bool IsPlayerSelf;
        public List<proto.PbGameRecord> PlayerGameRecord;
        public bool IsGrandMaster;

        public PlayerInfoData()
        {
        }

        public void Release()
        {
            // The caller must drop its reference afterwards, as OnDestroy does.
            s_Pool.Put(this);
        }

        public static PlayerInfoData Get()
        {
            return s_Pool.Get();
        }

        /// <summary>
        /// One pool shared by all panels that use this record.
        /// </summary>
        public static XPool<PlayerInfoData> s_Pool = new XPool<PlayerInfoData>();
    }
}
