/*
 * A singleton that owns the client's data models and builds local battle data. The constructor
 * creates the sub-models and registers four of them in mVecData so Clear can reset them together.
 * For PVE, StartPVEBattle sets the mode and map, then calls CreateHeroData to fill FightListInfo
 * with a load notification of own and enemy roles, then starts loading the battle scene.
 * CreateMatchSucData separately fills FightListInfo with a locally built match of player and robot
 * roles. SetRuneData copies the PVE rune choice from GlobalData onto the local role.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using proto;
using System;

namespace DRALEBEX
{
    public class DataManager : SimpleSingleton<DataManager>, IDataManager
    {
        /// <summary>
        /// Models listed here are the ones Clear resets. OperationTipData and mRechargeItemData are
        /// not in it.
        /// </summary>
        IList<IDataManager> mVecData = new List<IDataManager>();

        //player info
        public static int MyTeamID = 0;
        public static int PlayerID = 0;
        public static bool CameraFllow = false; //加载完成前如果按wasd才让镜头跟随local角色

        public RechargeItemData mRechargeItemData = new RechargeItemData();

        public DataManager()
        {
            mFightListInfo = new FightListInfo();
            GlobalData = new DataGlobal();
            PlayerInfo = new DataPlayerInfo();
            CompetitiveData = new DataCompetitive();
            OperationTipData = new PanelOperationTipModel();

            mVecData.Add(mFightListInfo);
            mVecData.Add(GlobalData);
            mVecData.Add(PlayerInfo);
            mVecData.Add(CompetitiveData);

            SuspendThis(true);
        }

        public static UInt64 UniversalGameID { get; set; }
        public GameObject mCurScene;
        public double mNetDelay = 0;
        public bool IsBattleOver = false;
        public uint CurNetType = 0;
        public FightListInfo mFightListInfo;
        public DataGlobal GlobalData;
        public DataPlayerInfo PlayerInfo;
        public DataCompetitive CompetitiveData;
        public PanelOperationTipModel OperationTipData;

        public void StartPVEBattle(List<int> heroDatas, int mode, int myTeamCount, int enemyCoount)
        {
            GameConfig.ForceBeginInTestMode = true;
            // Mode and map name are stored on GlobalData before the load call, which reads
            // GlobalData.MapName.
            GlobalData.CurSceneModeType = mode;
            GlobalData.SetMapName(GameConfig.GetMapName(mode));
            CreateHeroData(heroDatas, myTeamCount, enemyCoount);
            SimpleSingleton<GlobalFunction>.Instance.SetGameCurState(EUserAction.E_USER_ACTION_BATTLE);
            // Guide battles and offline mode load through the progress view. Only a networked,
            // non-guide battle uses plain LoadBattleScene.
            if (SimpleSingleton<GuideManager>.Instance.IsInBattleGuide || !VMConfig.NetworkMode)
            {
                SimpleSingleton<GlobalFunction>.Instance.LoadBattleSceneByProgressView(GlobalData.MapName);
            }
            else
            {
                SimpleSingleton<GlobalFunction>.Instance.LoadBattleScene(GlobalData.MapName);
            }

        }

        public int GetRobotNum()
        {
            // Counts roles whose match_role.is_robot equals 1, and returns 0 when the role list is
            // null or empty.
            int ret = 0;
            List<PbFullGameRole> roleInfo = mFightListInfo.mRoleInfo;
            if (roleInfo != null && roleInfo.Count > 0)
            {
                for (int i = 0, cnt = roleInfo.Count; i < cnt; ++i)
                {
                    PbFullGameRole role = roleInfo[i];
                    if (role.match_role.is_robot == 1)
                    {
                        ret++;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds a ClientGameFindMatchNotify locally, as if a match had been found, and hands its
        /// role list to FightListInfo along with the local uid.
        /// </summary>
        public void CreateMatchSucData(int selfTeamCount, int otherTeamCount)
        {
            LoginRsp loginData = new LoginRsp();
            loginData.ret = new Ret();
            ClientGameFindMatchNotify data = new ClientGameFindMatchNotify();
            data.game_id = 1000;
            UInt64 uid = GameConfig.uid;
            uint sid = GameConfig.PVE_PLAYER_SID;
            // The own team is team 0, with sid and uid offset by i from the local values. Index 0
            // is the local player and the rest are robots. With selfTeamCount 3 the sids are base,
            // base+1 and base+2.
            for (uint i = 0; i < selfTeamCount; i++)
            {
                PbFullGameRole game = new PbFullGameRole();
                game.match_role = new PbMatchRole();
                game.game_role = new PbGameRole();
                game.match_role.team_id = 0;
                game.match_role.sid = sid + i;
                game.match_role.uid = uid + i;
                game.game_role.uid = uid + i;
                game.game_role.setting_target_select = 1;
                game.game_role.setting_auto_target = GlobalData.UseAssistAim ? 1 : 0;

                if (i == 0)
                {
                    if (PlayerInfo != null)
                    {
                        game.match_role.name = PlayerInfo.GetMySelfName();
                        // The stored value of system setting ID 7, when present, replaces the
                        // default target-select of 1 for the local player.
                        PbSetting setting = SystemSetModel.ins().getSystemSetInfoByID(7);
                        if (setting != null)
                        {
                            uint value = setting.value;
                            game.game_role.setting_target_select = (int)value;
                        }
                        game.game_role.hero_info = PlayerInfo.RoleInfo.hero_info;
                    }
                }
                else
                {
                    game.match_role.is_robot = 1;
                    if (VMConfig.GuideMode)
                    {
                        game.match_role.level = 5000;
                        game.match_role.ai_level = 5000;
                    }
                }

                data.full_game_role_list.Add(game);
            }

            // Enemy roles are all robots on team 1, with sid and uid offset by 100 + i. They do
            // not collide with own-team values as long as selfTeamCount stays at or below 100. For
            // example, otherTeamCount 2 gives base+100 and base+101.
            for (int i = 0; i < otherTeamCount; i++)
            {
                PbFullGameRole game = new PbFullGameRole();
                game.match_role = new PbMatchRole();
                game.game_role = new PbGameRole();
                game.match_role.team_id = 1;
                game.match_role.is_robot = 1;
                game.match_role.sid = sid + 100 + (uint)i;
                game.match_role.uid = uid + 100 + (uint)i;
                game.game_role.uid = uid + 100 + (uint)i;
                data.full_game_role_list.Add(game);
            }

            if (mFightListInfo != null)
            {
                mFightListInfo.SetData(data.full_game_role_list, uid);
            }
        }

        /// <summary>
        /// Builds a GameNotifyLoadBegin for a local battle after resetting WinTeam, then passes its
        /// role list to FightListInfo.RecvLoadNotification.
        /// </summary>
        void CreateHeroData(List<int> heroDatas, int myTeamCount, int enemyCount)
        {
            if (GlobalData != null)
            {
                GlobalData.WinTeam = 0;
            }
            GameNotifyLoadBegin gameData = new GameNotifyLoadBegin();
            for (int i = 0; i < myTeamCount; i++)
            {

                PbBattleGameRole role = new PbBattleGameRole();
                role.sid = GameConfig.PVE_PLAYER_SID + (uint)i;
                // Hero ids come from heroDatas in order. Seats beyond its length get
                // ROBOT_HERO_ID, and if heroDatas is null hero_id keeps its default.
                if (heroDatas != null)
                {
                    if (i < heroDatas.Count)
                    {
                        role.hero_id = (uint)heroDatas[i];
                    }
                    else
                    {
                        role.hero_id = GameConfig.ROBOT_HERO_ID;
                    }
                }
                role.setting_target_select = 1;
                if (PlayerInfo != null)
                {
                    // Only seat 0 has sid equal to PVE_PLAYER_SID, so only it receives the
                    // equipped skin and rune data. Other own seats get skin 0.
                    bool isMyself = (role.sid == GameConfig.PVE_PLAYER_SID);
                    role.skin_id = (uint)(isMyself ? PlayerInfo.GetHeroGettedOnSkinIdByHeroId((int)role.hero_id) : 0);
                    if (isMyself)
                    {
                        SetRuneData(role);
                    }
                }
                // If the seat's first card slot is 0, the hero's auto-get card from CardConfigExt
                // replaces it when one exists. An empty card list leaves card_id unset.
                var cards = mFightListInfo.GetCurGettedOnCards(role.sid, 0);
                if (cards.Count > 0)
                {
                    if ((cards.Count < 1 || 0 == cards[0]) )
                    {
                        //武器为空，直接给附加武器
                        var card = CardConfigExt.GetAutoGetCardByHeriId((int)role.hero_id);
                        if (null != card)
                            cards[0] = (uint)card.id;
                    }
                    role.card_id = cards[0];
                }
                gameData.role_list.Add(role);
            }
            for (int i = 0; i < enemyCount; i++)
            {
                    PbBattleGameRole role = new PbBattleGameRole();
                    // Enemies use sids 200 + i, independent of the own-team base.
                    role.sid = (uint)(200 + i);
                    // Enemies get heroes only in guide mode with heroDatas, taken after the
                    // own-team entries. With 5 heroDatas, myTeamCount 3 and enemyCount 3, the
                    // enemies get heroDatas[3], heroDatas[4] and then hero 0.
                    if (VMConfig.GuideMode && heroDatas != null)
                    {
                        if (i + myTeamCount < heroDatas.Count)
                        {
                            role.hero_id = (uint)heroDatas[i + myTeamCount];
                            bool isMyself = (role.sid == GameConfig.PVE_PLAYER_SID);
                            role.skin_id = (uint)(isMyself ? PlayerInfo.GetHeroGettedOnSkinIdByHeroId((int)role.hero_id) : 0);
                        }
                        else
                        {
                            role.hero_id = 0;
                            role.skin_id = 0;
                        }
                    }
                    else
                    {
                        role.hero_id = 0;
                        role.skin_id = 0;
                    }
                   
                    gameData.role_list.Add(role);

            }
            if (mFightListInfo != null)
            {
                mFightListInfo.RecvLoadNotification(gameData.role_list);
            }
        }

        void SetRuneData(PbBattleGameRole br)
        {
            if (null != br)
            {
                // The result of CreateWhenNull is assigned back before level_list and rune_id_list
                // are appended to.
                br.rune_v3_info = br.rune_v3_info.CreateWhenNull();
                var list = SimpleSingleton<DataManager>.Instance.GlobalData.RuneIdsForPVE;
                if (null != list && list.Count>0)
                {
                    for (int i = 0, imax = list.Count; i < imax; ++i)
                    {
                        var item = list[i];
                        var id = (uint)item.value;
                        // Items with key 0 go to level_list and all others to rune_id_list. stage
                        // is overwritten on every item, so the last item's key wins: items
                        // (0,5),(2,9) give level_list [5], rune_id_list [9] and stage 2.
                        if (item.key == 0)
                        {
                            br.rune_v3_info.level_list.Add(id);
                            br.rune_v3_info.stage = (uint)item.key;
                        }
                        else
                        {
                            br.rune_v3_info.rune_id_list.Add(id);
                            br.rune_v3_info.stage = (uint)item.key;
                        }
                    }
                } 
            }
        }

        /// <summary>
        /// Builds a two-role game record with fixed values: team ids 1 and 2, sids PVE_PLAYER_SID
        /// and PVE_PLAYER_SID+1, and uids myUid and myUid+1. Each role uses hero 1001 with skin and
        /// weapon 1.
        /// </summary>
        GameRecordGameInfo CreateData(int myUid)
        {
            if (GlobalData != null)
            {
                GlobalData.WinTeam = 0;
            }
            List<GameRecordRole> vecRole = new List<GameRecordRole>();
            GameRecordGameInfo gameInfo = new GameRecordGameInfo();
            gameInfo.secret_num = 11111;
            gameInfo.game_mode = 1002;
            for (int i = 0; i < 2; i++)
            {
                GameRecordRole recordRole = new GameRecordRole();
                PbFullGameRole full = new PbFullGameRole();
                full.match_role = new PbMatchRole();
                full.game_role = new PbGameRole();
                full.match_role.team_id = (uint)i + 1;
                full.match_role.sid = GameConfig.PVE_PLAYER_SID + (uint)i;
                full.match_role.uid = (UInt64)(myUid + i);
                full.game_role.uid = full.match_role.uid;
                full.game_role.setting_target_select = 1;
                recordRole.full_role = full;
                PbBattleGameRole br = new PbBattleGameRole();
                br.sid = GameConfig.PVE_PLAYER_SID + (uint)i;
                br.hero_id = 1001;
                br.setting_target_select = 1;
                br.skin_id = 1;
                br.weapon_id = 1;
                recordRole.battle_game_role = br;
                gameInfo.role_list.Add(recordRole);
            }

            return gameInfo;
        }

        public void Clear()
        {
            // Calls Clear on every model registered in the constructor, in registration order.
            for (int i = 0, count = mVecData.Count; i < count; ++i)
            {
                var item = mVecData[i];
                item.Clear();
            }
        }
    }
}
