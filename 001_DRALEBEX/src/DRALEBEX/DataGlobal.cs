/*
 * Holds the client's cross-scene session state: match and game identifiers, current scene and
 * mode, team roster, input key bindings, settings toggles and the list of match server zones.
 * Several setters also forward their value as a side effect. The unique game id and scene mode go
 * to VMConfig, the team size to PlayerPrefs, key bindings and quick-cast flags to
 * InputHelper.RefreshKey, and the scene to InputHelper.SceneChange. Match server choice is lazy:
 * CurSelectedMatchServer falls back to GetBestServerInfo, which ranks servers by PingInfoCache
 * readings. Clear resets per-match fields and VMConfig between games but keeps bindings, roster
 * and server list.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using proto;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace DRALEBEX
{
    //服务器类
    public class DataGlobal : IDataManager
    {
        uint winTeam = 0;
        private ulong _UniGameID = 0;
        /// <summary>
        /// Each assignment is also pushed into VMConfig.SetUniGameID, so set it through this
        /// property to keep both in step; Clear does not reset this id.
        /// </summary>
        public ulong mUniGameID
        {
            set
            {
                _UniGameID = value;
                VMConfig.SetUniGameID(_UniGameID);
            }
            get
            {
                return _UniGameID;
            }
        }
        //摄像机
        public Camera CurMainCamera;

        public ServerInfo CurServer;

        string curServerIp;//服务器ip
        int curServerPort = 0;//服务器prot
        
        public bool isRecoding = true;

        private bool mIsChangeName = false;

        public bool isRePlay = false;

        public ERewardMode mRewardMode = ERewardMode.Normal;//设置获取胜利奖励的模式
        /// <summary>
        /// 多帧动画画框大小
        /// </summary>
        public Vector2 miniMapSize;
        /// <summary>
        /// 单局战斗，总共花费的时间
        /// </summary>
        private float mTotalBattleCostTime = 0;

        //选择模式等级 快速与精确模式
        public int CurModeSelectType = 0;

        public int MyTeamId = 0;
        /// <summary>
        /// Both start at the login constant from ECurSceneType; mCurMode backs CurSceneModeType and
        /// mCurSceneName backs CurSceneName.
        /// </summary>
        private int mCurMode = ECurSceneType.LOGINT_SCENE;
        private int mCurSceneName = ECurSceneType.LOGINT_SCENE;
        private ECurLoginSceneState mCurLoginSceneState= ECurLoginSceneState.NONE;

        private bool mIsNeedBattle = false;

        /************队伍信息***************/
        private int mTeamerCount = 0;

        private int mFriendlyArmyCount = 0;
        
        private int mPreModeBeforeGotoMainScene = ECurSceneType.LOGINT_SCENE;
        /// <summary>
        /// 当前模式id 0表示靶场演习
        /// </summary>
        private uint mCurModeId = 0;
        private ECurSettingMode mCurMainCameraState = ECurSettingMode.CurSettingMode_None;
        private int curHeroId = 0;
        private int curSkinId = 0;

        private int mCurSkillMode = 0;
        private int mCurSkillSend = 0;
        private bool mCurIsShake = false;
        private bool mCurIsNearMode = false;
        private int curSkillType = 0;

        public bool IsNeedToShowLevelUpNote = false;
        public List<proto.ClientPushGetCompensation.Compensation> CompensationList = null; 
        /// <summary>
        /// 战斗模式状态ID
        /// </summary>
        public int CurGameSeasonId;
        
        /// <summary>
        /// 获取或设置当前比赛模式
        /// </summary>
        public int CurSceneModeType
        {
            // Each assignment is mirrored to VMConfig.SetCurSceneModeType, so writing the field
            // directly would leave VMConfig holding the old mode.
            set
            {
                mCurMode = value;
                VMConfig.SetCurSceneModeType(mCurMode);
            }
            get
            {
                return mCurMode;
            }
        }

        /// <summary>
        /// 当前登录场景状态
        /// </summary>
        public ECurLoginSceneState CurLoginScenePanelID
        {
            set
            {
                mCurLoginSceneState = value;
            }
            get
            {
                return mCurLoginSceneState;
            }
        }

        public uint WinTeam
        {
            get
            {
                return winTeam;
            }
            set
            {
                winTeam = value;
            }
        }

        /// <summary>
        /// 移动端取消匹配后不返回组队界面（直到玩家操作的时候）标志符
        /// </summary>
        public bool DoNotBackToGroupViewWhenCancelMatching;

        /// <summary>
        /// 队长为移动端的时候，取消匹配通知队友一次后将这个变量设置为true
        /// </summary>
        public bool TeamLeaderDoNotCancelMatchNotifyAgain;

		//排队状态
		public bool IsInMatching = true;
		
		//是否断线状态
		public bool IsRePlayGame = false;

        /// <summary>
        /// 当前游戏状态
        /// </summary>
        public uint CurGameState = 0;

        //当前玩家级别
        public int CurPlayerLevel = 0;
        //当前玩家经验
        public int CurPlayerExp = 0;

        //服务器时间
        public uint CurServerTime = 0;
        /// <summary>
        /// 显示战斗界面的时间间隔，秒级（Unix时间戳）
        /// </summary>
        public uint ShowBattleFightPanelInterval = 0;

        //是否被挤掉线
        public bool IsKickedOff = false;
        //是否注销
        public bool IsLoginOut = false;
        //当前英雄ID
        public int CurHeroSystemSelectedHeroID
        {
            set { curHeroId = value; }
            get { return curHeroId; }
        }
        //当前皮肤Type
        public int CurSkinType
        {
            set { curSkillType = value; }
            get { return curSkillType; }
        }
        //当前皮肤ID
        public int CurSkinID
        {
            set { curSkinId = value; }
            get { return curSkinId; }
        }

        public GameObject HeroShowModeParent = null;
        public bool IsSilentLogin = false;
        public bool IsLoggingIn = false;

        private bool mUseAssistAim = true;

        //是否登录成功
        public bool IsLoggedIn = false;
        /// <summary>
        /// 客户端与服务器时间差，正数表示服务器时间比客户端时间快
        /// </summary>
        public double ClientAndServerTimeDeviation = 0;

        /// <summary>
        /// 是否已经修正了客户端与服务器的时间差
        /// </summary>
        public bool IsRecordTimeDeviation = false;

        public uint MatchSuccessTime = 0;

        public bool IsTeamLeader
        {
            // The first entry of MyTeamMembers is taken as the leader, so an empty roster yields
            // false and only a match against the local UID from PlayerInfo yields true.
            get
            {
                ulong curUid = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetMyUID();
                if (MyTeamMembers.Count > 0 && MyTeamMembers[0] == curUid)
                {
                    return true;
                }

                return false;
            }
        }
        public bool IsPlayMainViewBgMusic = false;

        /// <summary>
        /// 当前角色信息界面选择的玩家角色Uid
        /// </summary>
        public ulong CurPlayerInfoUid = 0;
        
        //服务器线路ping值
        public float CurSelectedMatchServerPing {
            // Reports 1000 when no match server can be chosen, otherwise the cached ping for the
            // selected zone's ip and port; reading CurSelectedMatchServer here may itself trigger
            // best-server selection.
            get
            {
                float ping = 1000f;
                if (null != CurSelectedMatchServer)
                {
                    var serverIp = CurSelectedMatchServer.ip;
                    uint serverPort = CurSelectedMatchServer.port;

                    ping = PingInfoCache.Instance.GetServerPing(serverIp, serverPort);
                }
                return ping;
            }
        }

        private proto.MatchGameGetPingSvrRsp.GameZoneInfo mCurSelectedMatchServerInfo = null;

        public proto.MatchGameGetPingSvrRsp.GameZoneInfo CurSelectedMatchServer
        {
            // The lowest-ping server is chosen lazily on the first read while unset. With an empty
            // server list the field stays null and selection is retried on the next read.
            // Assigning null likewise forces a fresh choice later.
            get
            {
                if (null == mCurSelectedMatchServerInfo)
                {
                    StateEnum.MatchServerData bestServer = GetBestServerInfo();

                    if (null != bestServer)
                    {
                        mCurSelectedMatchServerInfo = bestServer.ZoneInfo;
                    }
                }

                return mCurSelectedMatchServerInfo;
            }
            set
            {
                mCurSelectedMatchServerInfo = value;
            }
        }

        /// <summary>
        /// Linear search by zone_id that skips null entries and returns the first match; it returns
        /// null when the list is null or holds no such zone.
        /// </summary>
        public proto.MatchGameGetPingSvrRsp.GameZoneInfo GetServerByZoneId(uint zondId)
        {
            if (null != mMatchServers)
            {
                for (int i = 0; i < mMatchServers.Count; i++)
                {
                    StateEnum.MatchServerData matchServer = mMatchServers[i];
                    if (null != matchServer && matchServer.ZoneInfo.zone_id == zondId)
                    {
                        return matchServer.ZoneInfo;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the position of the selected zone in mMatchServers, or -1 when nothing is
        /// selected or it is absent. The loop does not stop at a hit, so if two entries share a
        /// zone_id the later index is returned.
        /// </summary>
        public int GetCurMatchServerIndex()
        {
            int curServerIndex = -1;
            proto.MatchGameGetPingSvrRsp.GameZoneInfo mCurServerInfo = CurSelectedMatchServer;
            if (null != mCurServerInfo)
            {
                //1 查找当前列表对应的index
                for (int i = 0; i < mMatchServers.Count; i++)
                {
                    var serverInfo = mMatchServers[i];
                    if (mCurServerInfo.zone_id == serverInfo.ZoneInfo.zone_id)
                    {
                        curServerIndex = i;
                    }
                }
            }

            return curServerIndex;
        }

        //选英雄策略
        public ECurSettingMode CurMainCameraState
        {
            get
            {
                return mCurMainCameraState;
            }
            set
            {
                mCurMainCameraState = value;
            }
        }
        /// <summary>
        /// 匹配ID
        /// </summary>
        private uint mCurMatchID = 0;


        /// <summary>
        /// 战斗ID
        /// </summary>
        private uint mCurGameID = 0;
        public uint CurMatchID
        {
            set
            {
                mCurMatchID = value;
            }
            get
            {
                return mCurMatchID;
            }
        }
        public uint CurGameID
        {
            set
            {
                mCurGameID = value;
            }
            get
            {
                return mCurGameID;
            }
        }

        public bool IsChangeName
        {
            set { this.mIsChangeName = value; }
            get { return mIsChangeName; }
        }

        /// <summary>
        /// True only for a team size above one, so a TeamerMaxCount of 0 or 1 counts as solo play.
        /// </summary>
        public bool IsTeamMode()
        {
            return mTeamerCount > 1;
        }

        /// <summary>
        /// 获取或设置玩法模式ID
        /// </summary>
        /// <value></value>
        public uint GameMode
        {
            set
            {
                mCurModeId = value;
            }
            get
            {
                return mCurModeId;
            }
        }

        public bool IsReceiveInvitation
        {
            // Reads the state through SimpleSingleton<DataManager>.Instance.GlobalData rather than
            // this instance, cast to EUserAction. Invitations are refused while team matching,
            // matching, in battle or in a console battle, and accepted in every other state.
            get
            {
                switch ((EUserAction)SimpleSingleton<DataManager>.Instance.GlobalData.CurGameState)
                {
                    case proto.EUserAction.E_USER_ACTION_TEAM_MATCH:
                    case proto.EUserAction.E_USER_ACTION_MATCHING:
                    case proto.EUserAction.E_USER_ACTION_BATTLE:
                    case proto.EUserAction.EUA_CONSOLE_BATTLED:
                        return false;

                    default:
                        return true;
                }
            }
        }

        public Boolean IsNeedBattle
        {
            get
            {
                return mIsNeedBattle;
            }
            set
            {
                mIsNeedBattle = value;
            }
        }

        /// <summary>
        /// 上一个玩法模式
        /// </summary>
        public int PreGameStateBeforeGototMainScene
        {
            get
            {
                return mPreModeBeforeGotoMainScene;
            }
            set
            {
                mPreModeBeforeGotoMainScene = value;
            }
        }

        public int TeamerMaxCount
        {
            get
            {
                return mTeamerCount;
            }
            // Also persists the value under the PlayerPrefs key "TeamerCount"; the getter returns
            // only the in-memory field, which starts at 0.
            set
            {
                mTeamerCount = value;
                PlayerPrefs.SetInt("TeamerCount", mTeamerCount);

            }
        }


        public int FriendlyArmyCount
        {
            set
            {
                mFriendlyArmyCount = value;
            }
            get
            {
                return mFriendlyArmyCount;
            }
        }

        public int CurSkillMode
        {
            set { mCurSkillMode = value; }
            get { return mCurSkillMode; }
        }

        public int CurSkillSend
        {
            get { return mCurSkillSend; }
            set { mCurSkillSend = value; }
        }

        public bool CurIsShake
        {
            get { return mCurIsShake; }
            set { mCurIsShake = value; }
        }

        public bool CurIsNearMode
        {
            get { return mCurIsNearMode; }
            set { mCurIsNearMode = value; }
        }

        public bool UseAssistAim
        {
            set
            {
                mUseAssistAim = value;
            }
            get
            {
                return mUseAssistAim;
            }
        }

        public bool QuickCasting
        {
            // This and every binding setter below call InputHelper.RefreshKey after storing the
            // value so the input mapping picks up the change at once; writing the backing fields
            // directly skips that refresh.
            set
            {
                mQuickCasting = value;
                InputHelper.RefreshKey();
            }
            get
            {
                return mQuickCasting;
            }
        }

        public int DisplayName
        {
            set
            {
                mDisplayName = value;
            }
            get
            {
                return mDisplayName;
            }
        }

        public bool AtkQuickCast
        {
            set
            {
                mAtkQuickCast = value;
                InputHelper.RefreshKey();
            }
            get
            {
                return mAtkQuickCast;
            }
        }

        public KeyCode Talent1KeyCode
        {
            set
            {
                talent1KeyCode = value;
                InputHelper.RefreshKey();
            }
            get
            {
                return talent1KeyCode;
            }
        }

        public KeyCode Talent2KeyCode
        {
            set
            {
                talent2KeyCode = value;
                InputHelper.RefreshKey();
            }
            get
            {
                return talent2KeyCode;
            }
        }

        public KeyCode Skill1KeyCode
        {
            set
            {
                skill1KeyCode = value;
                InputHelper.RefreshKey();
            }
            get
            {
                return skill1KeyCode;
            }
        }

        public KeyCode Skill2KeyCode
        {
            set
            {
                skill2KeyCode = value;
                InputHelper.RefreshKey();
            }
            get
            {
                return skill2KeyCode;
            }
        }

        public KeyCode Skill3KeyCode
        {
            set
            {
                skill3KeyCode = value;
                InputHelper.RefreshKey();
            }
            get
            {
                return skill3KeyCode;
            }
        }
        
        public KeyCode BulletKeyCode
        {
            set
            {
                bulletKeyCode = value;
                InputHelper.RefreshKey();
            }
            get
            {
                return bulletKeyCode;
            }
        }

        private List<int> mUnOpenModetionList = new List<int>();
        //玩法模式 尚未开放提示考验是否出现过
        public List<int> GetRecordedUnOpenModeIds()
        {
            // The list is loaded from UIGlobalFunction only while it is empty, so once
            // RemoveUnopenModeRecord has removed every id the next call reloads it. The live list
            // is returned, so callers that change it change this record.
            if(mUnOpenModetionList.Count==0)
             mUnOpenModetionList = UIGlobalFunction.Instance.GetUnOpenModetionList();
             return mUnOpenModetionList;
        }

        public void RemoveUnopenModeRecord(int modeId)
        {
            // Removes only the first occurrence of the id; ids not in the list are ignored.
            if (mUnOpenModetionList.Contains(modeId))
            {
                mUnOpenModetionList.Remove(modeId);
            }
        }

        public int CurSceneName
        {
            // Each assignment is reported to InputHelper.SceneChange; IsInBattle compares this
            // value with ECurSceneType.BATTLE.
            set
            {
                mCurSceneName = value;
                InputHelper.SceneChange(mCurSceneName);
            }
            get
            {
                return mCurSceneName;
            }
        }

        private string mapName = string.Empty;
        public string MapName { get { return mapName; } }
        public void SetMapName(string name) { mapName = name; }

        /// <summary>
        /// 单局战斗，获取或设置当前花费的时间
        /// </summary>
        public float BattleCostTime {
            get
            {
                return mTotalBattleCostTime;
            }
            set
            {
                mTotalBattleCostTime = value;
            }
        }

        public Dictionary<string, AnimationTimeInfo> mDicShowModeAnimationTimeInfo = new Dictionary<string, AnimationTimeInfo>();
        public XDictionary<string, List<string>> DicAltas2SpriteNames = new XDictionary<string, List<string>>();
        public Dictionary<string, Dictionary<string, StateEnum.CameraForShowModePosInfo>> DicHeroShowModeCamerPos = new Dictionary<string, Dictionary<string, StateEnum.CameraForShowModePosInfo>>();
        /// <summary>
        /// Ordered UID roster; IsTeamLeader treats index 0 as the leader.
        /// </summary>
        public List<ulong> MyTeamMembers = new List<ulong>();

        private Dictionary<float, int> mDicCDAudio = new Dictionary<float, int>();

        /// <summary>
        /// Builds the table once, on the first call. It counts i from 10 down to 0, keeping 10, 5
        /// and every value below 5, and assigns ids upward from 300001: 10→300001, 5→300002,
        /// 4→300003, 3→300004, 2→300005, 1→300006, 0→300007.
        /// </summary>
        public int GetAudioIdByCd(float cd)
        {
            if (mDicCDAudio.Count == 0)
            {
                int baseAudioId = 300001;
                for (int i = 10; i >= 0; i--)
                {
                    if (i >= 5 && i % 5 == 0)
                    {
                        mDicCDAudio.Add(i, baseAudioId++);
                    }
                    else if (i < 5)
                    {
                        mDicCDAudio.Add(i, baseAudioId++);
                    }
                }
            }


            // Keys are exact float values, so a cd of 2.5 or 6 finds nothing and yields -1.
            if (mDicCDAudio.ContainsKey(cd))
            {
                return mDicCDAudio[cd];
            }

            return -1;
        }

        public bool IsInBattleScene()
        {
            // Any active scene other than Login (which also holds the main screen), InitScene or
            // Account counts as battle. This differs from IsInBattle.
            return (SceneManager.GetActiveScene().name != "Login" && SceneManager.GetActiveScene().name != "InitScene" && SceneManager.GetActiveScene().name != "Account");
        }

        /// <summary>
        /// Default bindings are Q, E and R for skills, F for the bullet key and the top-row 1 and 2
        /// keys for talents; Clear leaves them unchanged.
        /// </summary>
        private KeyCode skill1KeyCode = KeyCode.Q;
        private KeyCode skill2KeyCode = KeyCode.E;
        private KeyCode skill3KeyCode = KeyCode.R;
        private KeyCode bulletKeyCode = KeyCode.F;
        private KeyCode talent1KeyCode = KeyCode.Alpha1;
        private KeyCode talent2KeyCode = KeyCode.Alpha2;

        //一局开始所有玩家拥有的天赋
        public List<KeyValue<int, int>> RuneIdsForPVE = new List<KeyValue<int, int>>();
        /// <summary>
        /// Driven by the logical CurSceneName, unlike IsInBattleScene, which inspects the active
        /// Unity scene name.
        /// </summary>
        public bool IsInBattle
        {
            get
            {
                return CurSceneName == ECurSceneType.BATTLE;
            }
        }


        /// <summary>
        /// 对局服务器线路列表
        /// </summary>
        private List<StateEnum.MatchServerData> mMatchServers = new List<StateEnum.MatchServerData>();

        public List<StateEnum.MatchServerData> MatchServers
        {
            get
            {
                return mMatchServers;
            }
            set
            {
                mMatchServers = value;
            }
        }

        /// <summary>
        /// A negative ping is stored as 1000. Only the first entry whose ip and port both match is
        /// updated, and the float is truncated into NetDelay, so 37.8 becomes 37. With no match
        /// nothing changes. GetBestServerInfo reads PingInfoCache, not NetDelay.
        /// </summary>
        public void SetMatchServerNetPing(string ip, int port, float ping)
        {
            if (ping < 0)
            {
                ping = 1000;
            }

            for (int i = 0; i < mMatchServers.Count; i++)
            {
                var serverInfo = mMatchServers[i];
                if (null != serverInfo && null != serverInfo.ZoneInfo
                    && serverInfo.ZoneInfo.ip == ip && (long)serverInfo.ZoneInfo.port == port)
                {
                    serverInfo.NetDelay = (int)ping;
                    break;
                }
            }
        }

        /// <summary>
        /// Picks the entry with the smallest non-negative cached ping and keeps the earlier one on
        /// ties; for pings of -1, 80 and 45 it returns the third entry. With no usable ping it
        /// falls back to the first element, and a null or empty list gives null.
        /// </summary>
        public StateEnum.MatchServerData GetBestServerInfo()
        {
            StateEnum.MatchServerData bestServer = null;
            if (null != mMatchServers && mMatchServers.Count > 0)
            {
                int minPing = Int32.MaxValue;
                for (int i = 0, len = mMatchServers.Count; i < len; i++)
                {
                    StateEnum.MatchServerData serverInfo = mMatchServers[i];
                    if (null != serverInfo)
                    {
                        int curServerPing = PingInfoCache.Instance.GetServerPing(serverInfo.ZoneInfo.ip,
                            serverInfo.ZoneInfo.port);

                        if (curServerPing >= 0 && curServerPing < minPing)
                        {
                            minPing = curServerPing;
                            bestServer = serverInfo;
                        }
                    }
                }

                if (null == bestServer)
                {
                    bestServer = mMatchServers[0];
                }
            }

            return bestServer;
        }
        
        private bool mQuickCasting = false;

        /// <summary>
        /// 显示的名
        /// </summary>
        private int mDisplayName = 0;

        //自动攻击开关
        private bool mAtkQuickCast = false;

        /// <summary>
        /// Resets per-match state: team id, hero and skin, game and match ids, winning team, level
        /// and experience, battle time, runes, matching and replay flags, and game state.
        /// VMConfig.NetworkMode is cleared before VMConfig.Reset runs. mUniGameID, scene values,
        /// bindings, roster and match server list are kept.
        /// </summary>
        public void Clear()
        {
            MyTeamId = 0;
            curHeroId = 0;
            curSkinId = 0;
            mCurGameID = 0;
            mCurMatchID = 0;
            winTeam = 0;
            CurPlayerLevel = 0;
            CurPlayerExp = 0;
            mTotalBattleCostTime = 0f;
            RuneIdsForPVE.Clear();
            
            IsInMatching = false;
            IsRePlayGame = false;
            //清空最后一次通讯协议的NetworkMode
            VMConfig.NetworkMode = false;
            VMConfig.Reset();
            CurGameState = 0;
        }
    }
}
