/*
 * Static battle settings shared by the view and kernel sides: switches for modes and debugging,
 * entity kind bytes, fixed entity ids and indices, kernel thread flags, and the per-match hero
 * roster. CreateMatchHeroInfo builds that roster from the server's role list. SetBattleInfo then
 * attaches battle data to each record by sid, so it has to run afterwards. GetRebornTime takes a
 * base respawn time from the mode table and may add a delay based on level and fight time.
 * SetConfigFromServer parses server key-value settings, Reset restores most per-match switches
 * when a match restarts, and MatchHeroInfo splits the roster into logical teams A and B.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using proto;
namespace DRALEBEX
{
    public static class VMConfig
    {
        /// <summary>
        /// Kinds of a unit as ViewEntityModel.EntityType holds them (E_KernalEntityType bytes); robots
        /// count as Hero, player heroes as BattleHero.
        /// </summary>
        public class EntityType
        {
            public const byte Hero = E_KernalEntityType.SUMMON;
            public const byte Monster = E_KernalEntityType.BOSS;
            public const byte Soldier = E_KernalEntityType.PAWN;
            public const byte BattleHero = E_KernalEntityType.HERO;
        }
        #region castle
        public class E_MaterialID
        {
            public const int None = 0;
            public const int Ying_Not_Active = 1;
            public const int Ying_Active = 2;

            public const int Fernado = 3;
            public const int Grogh = 4;
            public const int Mokoa = 5;
            public const int Zhin = 6;
            public const int Drogoz = 7;
            public const int Tyra = 8;

            public const int GrayEffect = 9;
            public const int GrayColorEffect = 10;
            public const int IceBlockEffect = 11;
        }
        #endregion
        public static readonly string GuideSubKey = "GuideSubID";
        public static KAnimationTimeInfoManager AnimationTimeInfoManager = new KAnimationTimeInfoManager();
        public static bool TrainedMode = false;
        public static bool KernalLogicDelayed;
        public static NetworkManagerMatch MatchNetwork;
        public static BridgeMatch MatchNetBridge;
        public static BridgeReplay ReplayNetBridge;
        public static int KilledBySelf = -100;
        public static bool GuideMode = false;
        public static bool GuideRecoverOffWar = false;
        public static bool RegenerateBullet = true;
        public static bool GuideTime = false;
        public static bool TestMode = false;
        public static bool IsOpenTestSkill = false;
        public static bool NonFighting = false;
        public static bool AutoChangeBulletMode = false;
        /// <summary>
        /// Starts true, but Reset sets it to false. The effect-time lookup in VMCache reads
        /// GameConfig.OpenHighLowRes, not this field.
        /// </summary>
        public static bool OpenHighLowRes = true;
        public static bool bOpenPreRender = true;
        /// <summary>
        /// Shared lock object. KillThread and EnabledThread only flip KernalThreadAlive and do not
        /// take this lock.
        /// </summary>
        public static readonly object KernalLock = new object();
        public static bool KernalThreadAlive = false;
        public static bool KernalThreadPause = false;
        //比Kernal 稍少25ms
        public static int KernalSleepInterval = 25;
        /// <summary>
        /// 数据发包频率
        /// </summary>
        public static bool UdpSendFlushNoDelay = false;
        /// <summary>
        /// VMChecker compares this with the current managed thread id. It stays 0 until a value is
        /// assigned to it.
        /// </summary>
        public static int KernalThreadID = 0;
        #region 联网模式
        public static ServerInfo BattleServer = new ServerInfo("BattleServer", string.Empty, 0);

        /// <summary>
        /// Entity kind numbers. CalculateRebornTime also uses CASTLE_B, SUPPLY_A_1 and SUPPLY_A_2
        /// as keys into the battle parameter table, and SUPPLY_A_1 is the only entity type that
        /// calculation applies to.
        /// </summary>
        public const int HERO = 0;
        public const int CAR = 11;
        public const int BOSS = 12;
        public const int CASTLE_A = 13;
        public const int CASTLE_B = 14;
        public const int SUPPLY_A_1 = 20;
        public const int SUPPLY_A_2 = 21;
        public const int SUPPLY_B_1 = 22;
        public const int SUPPLY_B_2 = 23;
        public const int POWER_POINT = 30;

        public const int CASTLE_MAIN_A = 24;
        public const int CASTLE_DEPUTY_A1 = 25;
        public const int CASTLE_DUPUTY_A2 = 26;
        public const int CASTLE_MAIN_B = 27;
        public const int CASTLE_DEPUTY_B1 = 28;
        public const int CASTLE_DEPUTY_B2 = 29;
        public const int SUMMON = 100;
        public const int C_PER_SUMMON = 10;
        public const int SCENE_BUFF = 1001;
        public const int STONE = 2001;

        /// <summary>
        /// boss hp entity_id
        /// </summary>
        public const int BOSS_ID = 200001;
        /// <summary>
        /// 堡垒血条
        /// </summary>
        public const int BASTION_ID_A = 300001;
        public const int BASTION_ID_B = 300002;
        public const int BASTION_ID_2_A = 300003;
        public const int BASTION_ID_2_B = 300004;
        public const int SUPPLY_ID = 500001;
        public const int STONE_ID = 500002;
        public const int POWERPOINT_ID = 500003;
        public const int POWERPACK_ID = 500004;
        /// <summary>
        /// 主基地
        /// </summary>
        public const int BASTION_ID_MAIN_A = 300005;
        public const int BASTION_ID_DEPUTY_A1 = 300006;
        public const int BASTION_ID_DEPUTY_A2 = 300007;
        public const int BASTION_ID_MAIN_B = 300008;
        public const int BASTION_ID_DEPUTY_B1 = 300009;
        public const int BASTION_ID_DEPUTY_B2 = 300010;

        /// <summary>
        /// 2 * 1024 * 128 equals 262144.
        /// </summary>
        public const long VM_BUFF_SIZE = 2 * 1024 * 128;
        public const int EnemyVisible = 2;
        public const int FriendsVisible = 1;
        public const int lockAngleTime = 5;

        #endregion

        /// <summary>
        /// 存储错误信息
        /// 其他线程出现错误时，应抛异常，并存储起来，主线程再根据此信息显示错误
        /// </summary>
        public static string KernalError = null;
        /// <summary>
        /// 显示命令生成调试信息
        /// </summary>
        public static readonly bool showDebugInfo = true;
        /// <summary>
        /// 客服端命令生成调试信息
        /// </summary>
        public static VMDebugInfo DebugInfo = new VMDebugInfo();

       
        public static class E_CmdType
        {
            public const int CMD = 1;
        }
        public static int RandomSeed = 0;
        public static bool GmAIStop = false;
        public static bool GmAIStopSelf = true;
        public static readonly LFixed DropSpeed = LFixed.one * 8;
        /// <summary>
        /// 测试专用//测试正在使用的草  
        /// </summary>
        public static bool GRASS_TEST = false;


        public static byte VerifyValue = 0;
        #region 开发中使用的
        /// <summary>
        /// 初步显示，只显示可视化的物体，需要计算贴图、材质等
        /// </summary>
        public static bool PreliminaryDisplay = true;
        /// <summary>
        /// 显示动画
        /// </summary>
        public static bool UseAnimEnable = true;
        /// <summary>
        /// 跨帧
        /// </summary>
        public static int FrameSpan = 0;
        public static int NetDelay = 0;
        /// <summary>
        /// 更新时间跨度
        /// </summary>
        public static int UpdateSpan = 0;
        /// <summary>
        /// 后更新时间跨度
        /// </summary>
        public static int LateUpdateSpan = 0;
        #endregion

        /// <summary>
        /// battle运行时间
        /// </summary>
        public static int TotalTime = 0;
        /// <summary>
        /// battle(服务器)的游戏模式类型
        /// 为通知kernal动态刷新技能冷却
        /// </summary>
        public static int CurSceneModeType { get; private set; }
       

        public const int MAX_LEVEL = 6;

        /// <summary>
        /// Changed only through SetUniGameID and zeroed by Reset.
        /// </summary>
        public static ulong mUniGameID { get; private set; }
        /// <summary>
        /// 此值将在下发个客户端的协议内存储，但是不会同步到客户端的缓存里（要使用协议下发到的值）
        /// </summary>
        public static void SetUniGameID(ulong val) {
            mUniGameID = val;
        }

        private static bool mNetworkMode;

        /// <summary>
        /// A plain wrapper over mNetworkMode with no side effects; Reset sets it to false.
        /// </summary>
        public static bool NetworkMode
        {
            get { return VMConfig.mNetworkMode; }
            set
            {
                VMConfig.mNetworkMode = value;
            }
        }

        public static bool GmResetHeros;

        public static void SetCurSceneModeType(int val)
        {
            CurSceneModeType = val;
        }


        /// <summary>
        /// Only clears the flag; nothing here stops or joins a thread.
        /// </summary>
        public static void KillThread()
        {
            KernalThreadAlive = false;
        }
        public static void EnabledThread()
        {
            KernalThreadAlive = true;
        }
        public const int DEAD_IMMEDIATELY_BUFF = 9011;

        /// <summary>
        /// The result starts at LFixed.one. It is replaced only when curGameMode has a row in the
        /// mode table and also appears in the switch. A mode with a row but no case, such as 10,
        /// keeps LFixed.one.
        /// </summary>
        public static LFixed GetRebornTime(int curGameMode,KernalEntityModel model)
        {            
            LFixed t = LFixed.one;
            TBL.X_Mode.Data.Values data;
            if (TBL.X_Mode.Data.map.TryGetValue(curGameMode, out data))
            {
                // All three helpers compute the result the same way: the first born_time_a entry,
                // then CalculateRebornTime. The grouping of cases does not change the outcome.
                switch (curGameMode)
                {
                    case 3:
                        EscortCarRebornTime(ref t , data, model);
                        break;
                    case 4:
                    case 7:
                    case 9:
                    case 11:
                    case 12:
                        OccupyCarRebornTime(ref t, data, model);
                        break;
                    case 1:
                    case 2:
                    case 5:
                    case 6:
                    case 8:
                    case 13:
                        RandomFightRebornTime(ref t, data, model);
                        break;
                    case 14:
                        RandomFightRebornTime(ref t, data, model);
                        break;
                }
            }
            return t;
        }

        static void EscortCarRebornTime(ref LFixed t, TBL.X_Mode.Data.Values config, KernalEntityModel model)
        {
            // born_time_a must hold at least one element; only index 0 is read.
            float[] timeAry = config.born_time_a;
            t = Fix.ToFix(timeAry[0]);
            CalculateRebornTime(ref t, config, model);
        }

        static void OccupyCarRebornTime(ref LFixed t, TBL.X_Mode.Data.Values config, KernalEntityModel model)
        {            
            t = Fix.ToFix(config.born_time_a[0]);
            CalculateRebornTime( ref t,config,model);
        }
        static void RandomFightRebornTime(ref LFixed t,TBL.X_Mode.Data.Values config, KernalEntityModel model)
        {
            t = Fix.ToFix(config.born_time_a[0]);
            CalculateRebornTime(ref t, config, model);
        }

        static void CalculateRebornTime(ref LFixed t, TBL.X_Mode.Data.Values config, KernalEntityModel model)
        {
            // Adds nothing unless a model is given and its entity type equals SUPPLY_A_1. A model
            // without ExpInfo counts as level 0.
            if (model == null || model.Entity.EntityType != SUPPLY_A_1)
                return;
            int lv = model.ExpInfo == null ? 0 : model.ExpInfo.Level;
            // Eight battle parameters, with keys 14 to 21, are read directly from the table, so
            // each of these keys must be present.
            LFixed a = Fix.ToFix(TBL.X_Battle_Param.Data.map[CASTLE_B].param);
            LFixed b = Fix.ToFix(TBL.X_Battle_Param.Data.map[15].param);
            LFixed c = Fix.ToFix(TBL.X_Battle_Param.Data.map[16].param);
            LFixed d = Fix.ToFix(TBL.X_Battle_Param.Data.map[17].param);
            LFixed e = Fix.ToFix(TBL.X_Battle_Param.Data.map[18].param);
            LFixed f = Fix.ToFix(TBL.X_Battle_Param.Data.map[19].param);
            LFixed g = Fix.ToFix(TBL.X_Battle_Param.Data.map[SUPPLY_A_1].param);
            LFixed h = Fix.ToFix(TBL.X_Battle_Param.Data.map[SUPPLY_A_2].param);
            // Elapsed fight time is the current frame number multiplied by the frame duration.
            LFixed fighttime = FrameInfo.CurFrame * GameConfig.FTime;
            // Adds min(((lv*lv*a + b)/c + max(fight - d, 0)*e/f)/g, h), truncated to an int. With
            // illustrative values a=1, b=10, c=1, d=60, e=1, f=10, g=1, h=30, at level 3 and fight
            // time 100: (9+10)/1 = 19, plus 40*1/10 = 4, gives 23. That is below the cap of 30, so
            // 23 is added.
            t += (int)LFixed.Min(((lv * lv * a + b) / c + LFixed.Max((fighttime - d), LFixed.zero) * e / f) / g, h);
        }

        /// <summary>
        /// Reuses the existing roster object, empties it, then adds the roles in list order, so the
        /// first role's team becomes logical team A. Each role's sid becomes its entity id, and a
        /// repeated sid makes the EntityID2Index dictionary throw on Add.
        /// </summary>
        public static void CreateMatchHeroInfo(List<PbFullGameRole> vec, ulong myUID)
        {
            if (HeroInfo == null)
            {
                HeroInfo = new MatchHeroInfo();
            }
            HeroInfo.Clear();
            for (int i = 0, icnt = vec.Count; i < icnt; i++)
            {
                var role = vec[i];
                bool isPlayer = myUID == role.game_role.uid;
                HeroInfo.Add((int)role.match_role.sid, (int)role.match_role.team_id, role, isPlayer);
            }
        }

        public static void SetBattleInfo(List<PbBattleGameRole> L)
        {
            // Needs HeroInfo built by CreateMatchHeroInfo first. For each record, the first entry
            // with the same sid wins; a record with no match keeps whatever BattleInfo it already
            // had.
            var records = HeroInfo.VecRecord;
            for (int i = 0, icnt = records.Count; i < icnt; i++)
            {
                var record = records[i];
                for (int j = 0, jcnt = L.Count; j < jcnt; j++)
                {
                    if (L[j].sid == record.SvrInfo.match_role.sid)
                    {
                        record.BattleInfo = L[j];
                        break;
                    }
                }
            }
        }


        public static LFixed KING_HURT_POWER_RATIO;

        public const int AsyncEventPipeLimit = 500;
        public static LFixed StopOperate_TrusteeshipTime;
        public const bool REPEATEDLY_SEND = false;

        #region 日志相关
        public static KDelayStatistics DelayStatistics;

        public static void CreateNewDelayStatistics()
        {
            DelayStatistics = new KDelayStatistics();
        }


        public static List<int> DeadRestFilterSkill = new List<int>();



        #endregion
        public static ServerStatusInfo ServerStatus;

        public static void SetServerStatusInfo(ServerStatusInfo val)
        {
            ServerStatus = val;
        }

        public static void SetKernalLogicDelayed(bool val)
        {
            KernalLogicDelayed = val;
        }

        public static void SetConfigFromServer(string str)
        {
            // Expects text such as "KernalSleepInterval=30;UdpSendFlushNoDelay=1", which sets the
            // sleep to 30 and turns the flag on. Pieces without exactly one '=' and unknown keys
            // are ignored, and keys are compared exactly, without trimming.
            var strAry = str.Split(new char[]{';'});
            for (int i = 0; i < strAry.Length; i++)
            {
                var ary = strAry[i].Split(new char[] { '=' });
                if (ary.Length == 2)
                {
                    // 服务器下发KernalSleepInterval
                    if (ary[0] == "KernalSleepInterval")
                    {
                        int sleep = 0;
                        if (int.TryParse(ary[1], out sleep))
                        {
                            // Zero, negative or unparsable values leave the current interval
                            // unchanged.
                            if (sleep > 0)
                                KernalSleepInterval = sleep;
                        }
                    }
                    // 服务器下发发包频率
                    else if (ary[0] == "UdpSendFlushNoDelay") {
                        int valid = 0;
                        if (int.TryParse(ary[1], out valid) && valid>0)
                        {
                            // This only ever turns the flag on; a value of 0 does not turn it off.
                            UdpSendFlushNoDelay = true;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 游戏重新开始对局的时候调用
        /// </summary>
        public static void Reset()
        {
            // Disposes the match network link and restores per-match switches. It does not touch
            // KernalSleepInterval, UdpSendFlushNoDelay, KernalThreadAlive, the two net bridges or
            // DelayStatistics.
            if (GameMarker.Instance != null && GameMarker.Instance.bOpenFeature)
            {
                GameMarker.Instance.AddLogInfo("VMConfig Reset ");
            }
            if (MatchNetwork != null)
            {
                MatchNetwork = MatchNetwork.TryDispose();
            }
            
            KING_HURT_POWER_RATIO = LFixed.zero;
            KernalLogicDelayed = false;
            mUniGameID = 0;
            CurSceneModeType = 0;
            TrainedMode = false;
            GuideMode = false;
            GuideRecoverOffWar = false;
            GuideTime = false;
            TestMode = false;
            IsOpenTestSkill = false;
            // OpenHighLowRes starts true but stays false after the first Reset.
            OpenHighLowRes = false;
            KernalThreadPause = false;
            KernalError = null;
            // Dropping the roster makes VMCache.GetMatchHeroInfoByUid return null until
            // CreateMatchHeroInfo runs again.
            HeroInfo = null;
            TotalTime = 0;
            RandomSeed = 0;
            NetworkMode = false;
            GmAIStop = false;
            GmAIStopSelf = true;
            GRASS_TEST = false;
            NonFighting = false;
        }

        static void Reset<T>(ref T t)
        {
            t = default(T);
        }

       

        public static MatchHeroInfo HeroInfo;
    }

    public class MatchHeroInfo
    {
        public Dictionary<int, int> Uid2HeroID = new Dictionary<int, int>();
        public Dictionary<int, int> BuffId2BattleEffectType = new Dictionary<int, int>();
        public List<Record> VecRecord = new List<Record>(10);
        /// <summary>
        /// Maps each record's entity id to its position in VecRecord; Add fills it in step with
        /// VecRecord.
        /// </summary>
        public readonly Dictionary<int, int> EntityID2Index = new Dictionary<int, int>(10);
        //实体下标不在VecRecord中的实体，比如召唤物
        public Dictionary<int, Record> OtherRecords = new Dictionary<int, Record>();
        public Record TempRecord;
        /// <summary>
        /// The sum of the per-record checksums. It is a weighted sum rather than an MD5 digest, so
        /// it reflects only index, team position and team side.
        /// </summary>
        public long GetMD5()
        {
            long result = 0;
            for (int i = 0, icnt = VecRecord.Count; i < icnt; i++)
            {
                result += VecRecord[i].GetMD5();
            }
            return result;
        }
        /// <summary>
        /// The next TeamIdx for each logical team; Clear resets both counters.
        /// </summary>
        private int countA = 0;
        private int countB = 0;
        /// <summary>
        /// Empties the roster tables and team counters. OtherRecords and TempRecord are kept.
        /// </summary>
        public void Clear()
        {
            Uid2HeroID.Clear();
            VecRecord.Clear();
            EntityID2Index.Clear();
            BuffId2BattleEffectType.Clear();
            countA = 0;
            countB = 0;
        }

        public void Add(int entityID, int TeamID, proto.PbFullGameRole svrData, bool isPlayer = false)
        {
            Record r = new Record();
            r.ID = entityID;
            r.OriginTeamID = TeamID;
            r.Index = VecRecord.Count;
            r.SvrInfo = svrData;
            r.IsPlayer = isPlayer;
            // Team sides are relative to the first record, which always goes to team A. Any later
            // record with the same OriginTeamID joins A, and every other record, even from a third
            // origin team, joins B. Origin teams 7, 7, 9, 7 give A0, A1, B0, A2 as side and
            // TeamIdx.
            if (VecRecord.Count == 0)
            {
                r.LogicTeamID = TeamA;
                r.IsTeamA = true;
                r.TeamIdx = countA;
                countA++;
            }
            else
            {
                if (r.OriginTeamID == VecRecord[0].OriginTeamID)
                {
                    r.LogicTeamID = TeamA;
                    r.IsTeamA = true;
                    r.TeamIdx = countA;
                    countA++;
                }
                else
                {
                    r.LogicTeamID = TeamB;
                    r.IsTeamA = false;
                    r.TeamIdx = countB;
                    countB++;
                }
            }
            VecRecord.Add(r);
            EntityID2Index.Add(r.ID, r.Index);
        }
        /// <summary>
        /// Unknown ids return 0, which is also the first record's index; call Contain to tell the
        /// two apart.
        /// </summary>
        public int this[int entityID]
        {
            get
            {
                if (!Contain(entityID))
                    return 0;
                return EntityID2Index[entityID];
            }
        }
        public bool Contain(int entityID) { return EntityID2Index.ContainsKey(entityID); }
        public void AddOtherRecord(Record record)
        {
            // A record with the same ID overwrites the earlier one.
            OtherRecords[record.ID] = record;
        }

        public Record GetOtherRecord(int entityID)
        {
            if (OtherRecords.ContainsKey(entityID))
            {
                return OtherRecords[entityID];
            }
            return null;
        }
        public class Record
        {
            public int ID;
            public int Index;            
            public int TeamIdx;
            public int OriginTeamID;
            public int LogicTeamID;
            public bool IsPlayer;
            public bool IsTeamA;
            public PbFullGameRole SvrInfo;
            public PbBattleGameRole BattleInfo;
            /// <summary>
            /// Index 2 with TeamIdx 1 on team B gives 2 + 123 + 1271 + 111201 = 112597. ID, player
            /// flag and server data do not enter the sum.
            /// </summary>
            public long GetMD5()
            {
                long result = 0;
                result += Index;
                result += TeamIdx * 123;
                result += LogicTeamID * 1271;
                result += IsTeamA ? 111111 : 111201;
                return result;
            }
        }
        /// <summary>
        /// Add assigns only TeamA or TeamB; it never assigns NEUTRAL.
        /// </summary>
        public const int TeamA = 0;
        public const int TeamB = 1;
        public const int NEUTRAL = 2;
    }
}
