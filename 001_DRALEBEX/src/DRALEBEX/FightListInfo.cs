/*
 * Holds the roster of one match and answers lookups about it by sid or uid. SetData runs first: it
 * stores the full role list, finds the local player by uid, and splits every role into two record
 * lists, one for the local player's team and one for all others. RecvLoadNotification then
 * attaches each record's battle data by sid, numbers records within their list and marks the local
 * player. Most queries scan these two lists, local team first, and fall back to 0, 1, null or an
 * empty value when nothing matches. Clear drops the role lists but leaves stored rune data in
 * place.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto;
using TBL;
using X_Hero = TBL.X_Hero;

namespace DRALEBEX
{
    // 对局信息
    public class FightListInfo : IDataManager
    {
        
        public ushort FrameId; //帧号
        public EGameStatus mGameStatus;
        public uint mLastTimeStamp; // 上次通知所携带的时间戳
        /// <summary>
        /// Orders records so that those whose sid is not the local game sid come first, then by
        /// ascending sid; see SortReg.
        /// </summary>
        private static Comparison<HeroInfoRecord> mCmp = SortReg;
        public bool mWaitForKingStatus;

        /// <summary>
        /// Full role list from the last SetData; null after Clear, which the name and uid lookups
        /// check for.
        /// </summary>
        public List<PbFullGameRole> mRoleInfo; // 房间列表信息
        public PbFullGameRole mMyRoleInfo;
        /// <summary>
        /// Records of roles sharing the local player's team_id, including the local player; the
        /// other list holds every remaining role.
        /// </summary>
        public List<HeroInfoRecord> mMyTeamInfo = new List<HeroInfoRecord>();
        public List<HeroInfoRecord> mOtherTeamInfo = new List<HeroInfoRecord>();

        /// <summary>
        /// Rune lists keyed by sid, written by SetRuneData and not emptied by Clear.
        /// </summary>
        private Dictionary<long, List<PbRune2Color>> mDicRuneData = new Dictionary<long, List<PbRune2Color>>();

        public int MyTeamID
        {
            // Takes the team from the first record, since every record in the list shares the same
            // team_id; 0 while the list is empty.
            get { return mMyTeamInfo != null && mMyTeamInfo.Count > 0 ? (int)mMyTeamInfo[0].mGameRole.match_role.team_id : 0; }
        }
        public int OtherTeamID
        {
            get { return mOtherTeamInfo != null && mOtherTeamInfo.Count > 0 ? (int)mOtherTeamInfo[0].mGameRole.match_role.team_id : 0; }
        }

        /// <summary>
        /// One entry per role: mGameRole comes from SetData, and mBattleGameoRole starts as an
        /// empty placeholder until RecvLoadNotification swaps in the server's data matched by sid.
        /// </summary>
        public class HeroInfoRecord
        {
            public PbFullGameRole mGameRole;
            public PbBattleGameRole mBattleGameoRole;
            public int idx; //平分位置索引（适配平分对应坐标索引）
            public bool IsPlayer;
        }

        public uint GetMySelfSid()
        {
            // Stays 0 until SetData has found the local player's role.
            uint sid = 0;

            if (mMyRoleInfo != null && mMyRoleInfo.match_role != null)
            {
                sid = mMyRoleInfo.match_role.sid;
            }

            return sid;
        }
        public bool IsMyTeam(int teamId)
        {
            // Compares against DataManager.MyTeamID rather than this class's own MyTeamID
            // property.
            return (teamId == DataManager.MyTeamID);
        }
        public bool IsMyTeamBySid(int sid)
        {
            // Scans only the local team list, so a sid belonging to the other team or to no one
            // gives false.
            for (int i = 0; i < mMyTeamInfo.Count; i++)
            {
                PbFullGameRole role = mMyTeamInfo[i].mGameRole;
                if (role.match_role.sid == sid)
                {
                    return true;
                }
            }
            return false;
        }
        public bool IsMyTeammateBySid(int sid)
        {
            // True for local-team sids other than the player's own; with own sid 5 and a teammate
            // 6, sid 6 gives true and sid 5 gives false.
            if (IsMyTeamBySid(sid) && !IsMySelf(sid))
            {
                return true;
            }
            return false;
        }
        public bool IsMySelf(int id)
        {
            // Before SetData or after Clear there is no own role, so every id gives false.
            if (mMyRoleInfo == null || mMyRoleInfo.match_role == null)
            {
                return false;
            }
            return (mMyRoleInfo.match_role.sid == id);
        }

        public uint GetMySelfHeroId()
        {
            if (mMyTeamInfo != null)
            {
                // IsPlayer is only set by MakeRecords, so this returns 0 until
                // RecvLoadNotification has run.
                for (int i = 0, count = mMyTeamInfo.Count; i < count; i++)
                {
                    var record = mMyTeamInfo[i];
                    if (record.IsPlayer)
                    {
                        if (record.mBattleGameoRole != null)
                        {
                            return record.mBattleGameoRole.hero_id;
                        }
                    }
                }
            }

            return 0;
        }

        public bool IsSameTeam(uint sid1, uint sid2)
        {
            // XNOR of the two IsTeamA results: true when both sids are in the other list or both
            // are not, so a sid found in neither list counts as on the local side.
            return !(IsTeamA(sid1) ^ IsTeamA(sid2));
        }
        // 找到对应的对战信息
        public HeroInfoRecord FindHeroInfo(uint entityId)
        {
            // Searches the local team first and only then the other team; returns null when the
            // sid is in neither.
            uint id = entityId;
            HeroInfoRecord hr = null;
            for (int i = 0, count = mMyTeamInfo.Count; i < count; i++)
            {
                HeroInfoRecord record = mMyTeamInfo[i];
                if (id == record.mGameRole.match_role.sid)
                {
                    hr = record;
                    break;
                }
            }
            if (hr == null)
            {
                for (int i = 0, count = mOtherTeamInfo.Count; i < count; i++)
                {
                    HeroInfoRecord record = mOtherTeamInfo[i];
                    if (id == record.mGameRole.match_role.sid)
                    {
                        hr = record;
                        break;
                    }
                }
            }
            return hr;
        }

        public PbFullGameRole GetRoleInfoBySid(uint sid)
        {
            // Same two-pass search as FindHeroInfo, returning the role data instead of the record.
            for (int i = 0, count = mMyTeamInfo.Count; i < count; i++)
            {
                HeroInfoRecord record = mMyTeamInfo[i];
                if (record.mGameRole.match_role.sid == sid)
                {
                    return record.mGameRole;
                }
            }
            for (int i = 0, count = mOtherTeamInfo.Count; i < count; i++)
            {
                HeroInfoRecord record = mOtherTeamInfo[i];
                if (record.mGameRole.match_role.sid == sid)
                {
                    return record.mGameRole;
                }
            }
            return null;
        }
        // 判断是否是A队（客户端A队始终在右边）
        public bool IsTeamA(uint sid)
        {
            // Membership in the other team's list is what makes a sid count as team A here; the
            // local list is not consulted.
            for (int i = 0, count = mOtherTeamInfo.Count; i < count; i++)
            {
                HeroInfoRecord record = mOtherTeamInfo[i];
                if (record.mGameRole.match_role.sid == sid)
                {
                    return true;
                }
            }
            return false;
        }
        // 获取当前玩家上场英雄已装戴的卡牌信息
        public List<uint> GetCurGettedOnCards(uint sid, int heroId = 0)
        {
            // Yields an empty list when the sid has no record, otherwise exactly one card id,
            // which may still be 0.
            var retList = new List<uint>();
            var record = FindHeroInfo(sid);
            if (record != null)
            {
                var cardId = record.mBattleGameoRole.card_id;
                // A card id of 0 with a nonzero heroId falls back to the card
                // GetAutoGetCardByHeriId returns for that hero; if it returns null the 0 is kept.
                if (cardId == 0 && heroId != 0)
                {
                    //卡牌未加载时展示第一次英雄登场的卡牌
                    var card = heroId.GetAutoGetCardByHeriId();                    
                    if (card != null)
                    {
                        cardId = (uint)card.id;
                    }
                }
                retList.Add(cardId);
            }
            return retList;
        }

        public void SetCardData(uint sid, uint cardId)
        {
            var info = FindHeroInfo(sid);
            // Writes into the record's battle data, so a card set before RecvLoadNotification
            // lands on the placeholder, which MakeRecords then replaces.
            if (info != null && info.mBattleGameoRole != null)
            {
                info.mBattleGameoRole.card_id = cardId;
            }
        }

        public void SetRuneData(long sid, List<PbRune2Color> runeList)
        {
            // Adds a new entry or replaces the existing list for the sid; the caller's list
            // reference is stored as is.
            if (!mDicRuneData.ContainsKey(sid))
            {
                mDicRuneData.Add(sid, runeList);
            }
            else
            {
                mDicRuneData[sid] = runeList;
            }
        }

        public List<PbRune2Color> GetCurRuneData(uint sID)
        {
            // The stored list itself is returned when present, so changes made by the caller reach
            // the cache; an unknown sid gets a fresh empty list.
            var retList = new List<PbRune2Color>();
            if (mDicRuneData.ContainsKey(sID))
            {
                retList = mDicRuneData[sID];
            }
            return retList;
        }

        public void RecvLoadNotification(List<PbBattleGameRole> list)
        {
            if(GameMarker.Instance != null)
            {
                GameMarker.Instance.AddLogInfo("RecvLoadNotification");
            }

            // Both teams are filled from the same server list; each record picks its own entry by
            // sid.
            MakeRecords(mMyTeamInfo, list);
            MakeRecords(mOtherTeamInfo, list);
            
            //create view model data
            VMConfig.SetBattleInfo(list);
        }

        void MakeRecords(List<HeroInfoRecord> vec, List<PbBattleGameRole> L)
        {
            int count = 0;
            for (int i = 0, imax = vec.Count; i < imax;  i++)
            {
                HeroInfoRecord record = vec[i];
                record.mBattleGameoRole = GetBattleGameRole(record, L);
                // A robot whose battle data carries hero_id 0 gets GameConfig.ROBOT_HERO_ID
                // instead.
                if(record.mGameRole.match_role.is_robot > 0 && record.mBattleGameoRole.hero_id == 0)
                {
                    record.mBattleGameoRole.hero_id = GameConfig.ROBOT_HERO_ID;
                }
                // idx counts from 0 within each list separately, so both teams have an idx 0.
                record.idx = count;
                count++;
                // Reads mMyRoleInfo without a null check, so SetData must have found the local
                // player before this runs.
                if (record.mGameRole.match_role.uid == mMyRoleInfo.match_role.uid)
                {
                    record.IsPlayer = true;
                }
                else
                {
                    record.IsPlayer = false;
                }
            }
        }

        //判断是否是攻击者
        public bool IsAttacker()
        {
            // True only when the view cache has scene data for one of the listed game modes and
            // that data is car scene data whose CarTeamId equals the local player's team; every
            // other case gives false.
            var viewData = SimpleSingleton<VMCache>.Instance.ViewData;
            if(viewData != null)
            {
                int inMyTeamId = viewData.Player.Model.TeamId;
                VMSceneData data = viewData.CurFrameBuffer.mSceneData;
                if (data != null)
                {
                    switch (data.GameMode)
                    {
                        case 3:
                        case 4:
                        case 7:
                        case 9:
                        case 11:
                        case 12:
                            VMCarSceneData car = data as VMCarSceneData;
                            if (car != null)
                            {
                                return inMyTeamId == car.CarTeamId;
                            }
                            break;
                    }
                }
            }
            return false;
            
        }

        PbBattleGameRole GetBattleGameRole(HeroInfoRecord gr, List<PbBattleGameRole> list)
        {
            // Returns the first entry whose sid matches; with no match it returns a new empty
            // PbBattleGameRole, so records never get null battle data from here.
            for (int i = 0,count = list.Count; i < count; i++)
            {
                PbBattleGameRole role = list[i];
                if(role.sid == gr.mGameRole.match_role.sid)            
                {
                    return role;
                }
            }
            return new PbBattleGameRole();
        }

        public void SetData(List<PbFullGameRole> vec, ulong myUID)
        {
            mRoleInfo = vec;

            // 先找自己
            uint team = 0;
            // Stops at the first role whose uid equals myUID; if none matches, team stays 0 and
            // mMyRoleInfo keeps its previous value.
            for (int i = 0, count = vec.Count; i < count; i++)
            {
                PbFullGameRole gr = vec[i];
                if (gr.match_role.uid == myUID)
                {
                    mMyRoleInfo = gr;
                    // The sid is narrowed to ushort before being handed to GameConfig.
                    GameConfig.SetGameSid((ushort)gr.match_role.sid);
                    team = gr.match_role.team_id;
                    break;
                }
            }

            // Lists are rebuilt from scratch, so records and battle data from an earlier call are
            // dropped.
            mMyTeamInfo.Clear();
            mOtherTeamInfo.Clear();
            for (int i = 0, imax = vec.Count; i < imax; i++)
            {
                PbFullGameRole gr = vec[i];
                HeroInfoRecord hr = new HeroInfoRecord();
                hr.mBattleGameoRole = new PbBattleGameRole();
                hr.mGameRole = gr;
                // Roles with the local team_id, the player included, go to the local list and all
                // others to the other list; with no uid match above, roles with team_id 0 land in
                // the local list.
                if (gr.match_role.team_id == team)
                {
                    mMyTeamInfo.Add(hr);
                }
                else
                {
                    mOtherTeamInfo.Add(hr);
                }
            }

            //create view model data
            VMConfig.CreateMatchHeroInfo(vec, myUID);
        }

        public string GetPlayerNameById(int id)
        {
            // mRoleInfo is null after Clear, so an empty name is returned then, as in
            // GetPlayerFullInfoByUid.
            if (mRoleInfo == null)
            {
                return string.Empty;
            }
            for (int i = 0, count = mRoleInfo.Count; i < count; i++)
            {
                PbFullGameRole gr = mRoleInfo[i];
                if (gr.match_role.sid == id)
                {
                    return gr.match_role.name;
                }
            }
            return string.Empty;
        }

        //通过uid查询玩家数据
        public PbFullGameRole GetPlayerFullInfoByUid(ulong uid)
        {
            // Entries with a null role or null match_role are skipped rather than compared.
            if (mRoleInfo == null)
            {
                return null;
            }

            for (int i = 0, count = mRoleInfo.Count; i < count; i++)
            {
                PbFullGameRole gr = mRoleInfo[i];
                if (gr != null && gr.match_role != null)
                {
                    if (gr.match_role.uid == uid)
                    {
                        return gr;
                    }
                }
            }

            return null;
        }


        public int GetHeroIdBySid(int sid)
        {
            HeroInfoRecord record = null;
            // Matches on the battle data's sid rather than the match role's, so it depends on
            // RecvLoadNotification having filled that data; the loop has no break, so the last
            // match in a list is kept.
            for (int i = 0, count = mMyTeamInfo.Count; i < count; i++)
            {
                HeroInfoRecord r = mMyTeamInfo[i];
                if (r.mBattleGameoRole.sid == sid)
                {
                    record = r;
                }
            }
            if (record == null)
            {
                for (int i = 0, count = mOtherTeamInfo.Count; i < count; i++)
                {
                    HeroInfoRecord r = mOtherTeamInfo[i];
                    if (r.mBattleGameoRole.sid == sid)
                    {
                        record = r;
                    }
                }
            }
            if (record != null)
            {
                return (int)record.mBattleGameoRole.hero_id;
            }
            return 0;
        }


        public int GetTeamIdBySid(uint sId)
        {
            // A sid in the other list maps to OtherTeamID; any other sid, known or not, maps to
            // MyTeamID.
            return (IsTeamA(sId) == true) ? OtherTeamID : MyTeamID;
        }
        public uint GetHeroSkinIdBySid(int sid)
        {
            HeroInfoRecord record = FindHeroInfo((uint)sid);
            if (record != null && record.mBattleGameoRole != null)
            {
                // Keeps the last two decimal digits and maps 0 to 1: skin_id 1203 gives 3, 1200
                // gives 1; a missing record also gives 1.
                uint id = record.mBattleGameoRole.skin_id % 100u;

                return (id == 0 ? 1 : id);
            }
            return 1;
        }

        public uint GetHeroEquieSkinIdBySid(int sid)
        {
            HeroInfoRecord record = FindHeroInfo((uint)sid);
            if (record != null && record.mBattleGameoRole != null)
            {
                // Unlike GetHeroSkinIdBySid the raw skin_id is returned and 0 stays 0; only a
                // missing record gives 1.
                uint id = record.mBattleGameoRole.skin_id;
                return id;
            }
            return 1;
        }

        public uint GetHeroWeaponSkinIdBySid(uint sid)
        {
            HeroInfoRecord record = FindHeroInfo(sid);
            if (record != null && record.mBattleGameoRole != null)
            {
                // Same reduction as the skin id: weapon_id 507 gives 7, 500 gives 1.
                uint id = record.mBattleGameoRole.weapon_id % 100u;

                return (id == 0 ? 1 : id);
            }
            return 1;
        }

        public string GetHeroNameById(int Uid, int heroId)
        {
            string retStr = string.Empty;
            var matchHeroInfo = SimpleSingleton<VMCache>.Instance.GetMatchHeroInfoByUid(Uid);
            if(matchHeroInfo != null)
            {
                // In network mode the server's match role name is used; otherwise the local player
                // gets their own name and anyone else the hero's configured name. An unknown uid
                // gives an empty string.
                if (VMConfig.NetworkMode)
                {
                    if(matchHeroInfo != null && matchHeroInfo.SvrInfo != null)
                        retStr = matchHeroInfo.SvrInfo.match_role.name;
                }
                else
                {
                    if (matchHeroInfo.IsPlayer)
                    {
                        retStr = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetMySelfName();
                    }
                    else
                    {
                        retStr = GetConfigNameById(heroId);
                    }
                }
            }            
            return retStr;
        }

        string GetConfigNameById(int heroId)
        {
            string retStr = string.Empty;
            X_Hero.Data.Values values;
            // TryGetValue leaves values null for an unknown heroId, which yields an empty name.
            X_Hero.Data.map.TryGetValue(heroId, out values);

            if (values != null)
            {
                retStr = values.hero_name_e.GetStringById();
            }
            return retStr;
        }

        public bool IsRejectFriend(ulong uid)
        {
            // Returns the reject_friend flag of the first role with this uid, and false when no
            // role has it.
            for (int i = 0; i < mRoleInfo.Count; i++)
            {
                var gr = mRoleInfo[i];
                if (gr.match_role.uid == uid)
                {
                    return gr.game_role.reject_friend;
                }
            }
            return false;
        }

        /// <summary>
        /// 通过 sid 获取 uid
        /// </summary>
        public int GetHeroUIDBySid(ulong sid)
        {
            for (int i = 0; i < mRoleInfo.Count; i++)
            {
                PbFullGameRole gr = mRoleInfo[i];
                if (gr.match_role.sid == sid)
                {
                    // The game role's uid is cast to int; -1 means no role has the sid.
                    return (int)gr.game_role.uid;
                }
            }

            return -1;
        }

        static int SortReg(HeroInfoRecord x, HeroInfoRecord y)
        {
            // Flags each side 1 when its sid is the local game sid, so a flagged record sorts
            // after an unflagged one; otherwise sids compare by subtraction, so sid 3 against sid
            // 8 gives a negative value and 3 comes first.
            int v1 = x.mGameRole.match_role.sid == GameConfig.sid ? 1 : 0;
            int v2 = y.mGameRole.match_role.sid == GameConfig.sid ? 1 : 0;
            if (v1 != v2)
            {
                return v1 - v2;
            }
            return (int)(x.mGameRole.match_role.sid - y.mGameRole.match_role.sid);
        }

        // 清理数据(回复没用数据)
        public void Clear()
        {
            // mRoleInfo and mMyRoleInfo become null while the two lists are emptied in place; rune
            // data and the status fields are left as they are.
            mRoleInfo = null;
            mMyRoleInfo = null;
            mMyTeamInfo.Clear();
            mOtherTeamInfo.Clear();
        }

    }
}
