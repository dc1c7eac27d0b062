/*
 * Singleton that holds the battle pass state. It copies battle card and pay data from the player
 * info and derives season, level, experience, level-up experience and end time from config tables.
 * It builds per-season views: level rewards packed into pages of 8 slots, and challenges grouped
 * by level. Init runs on LOGIN_GAME_SUCCESS once InitEvent has registered; Refresh rebuilds
 * challenge groups only when the season changes, while reward pages are built only in Init. The
 * query methods feed red dots, remaining days and pass ownership.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TBL;
using UnityEngine;
using cb;
using proto;
using Random = UnityEngine.Random;

namespace DRALEBEX
{
    public class BattleCardModel : SimpleSingleton<BattleCardModel>, IDisposable
    {
        /// <summary>
        /// Built by LevelUpRewardInfos during Init; null until then.
        /// </summary>
        public List<LevelUpRewardData> LevelUpRewardDataList = null;
        public List<HomePageData> HomePageDataList = null;
        /// <summary>
        /// Slot capacity of a page; each reward takes 1 to 3 slots, set by
        /// LevelUpRewardData.ItemSize.
        /// </summary>
        private const int PageSize = 8; // 每页8格        

        /// <summary>
        /// 战令数据
        /// </summary>
        public PbRoleBattleCard BcData;
        /// <summary>
        /// 充值信息
        /// </summary>
        public PbRolePayInfo PayData;
        /// <summary>
        /// Level-up reward rows of all seasons; filtered by Seasonid wherever they are used, and
        /// reassigned in Init.
        /// </summary>
        private System.Collections.Generic.List<TBL.X_BattlePassLevelUpReward.Data.Values> _list = TBL.X_BattlePassLevelUpReward.Data.list;
        /// <summary>
        /// Season end as a server timestamp from Date_end_dt, compared against CurServerTime in
        /// GetActivityDays; 0 until Refresh finds the season row.
        /// </summary>
        public uint ActivityEndTime;
        public int Seasonid { get; private set; } // 战令期数
        public int Exp { get; private set; }  // 当前等级经验
        public int Level { get; private set; } // 当前等级
        /// <summary>
        /// LevelUp_Exp of the current season's row whose Level equals Level.
        /// </summary>
        public int LevelExp { get; private set; } // 配置相等当前等级的升级经验
        /// <summary>
        /// Highest Level among the current season's rows, with a minimum of 1.
        /// </summary>
        public int LevelMax { get; private set; } // 当前奖励的最大等级
        private ClientGameFinalReport expdata = null;       // 预计经验推送
        public ClientGameFinalReport ExpData                // 预计经验推送
        {
            get { return expdata; }
            set { expdata = value; }
        }
        public ClientPushBattleCardLevelNotify ExpData2 { get; private set; }
        private StringBuilder infos = new StringBuilder();

        public BattleCardModel()
        {
            SuspendThis(true);                    
        }

        public void InitEvent()
        {           
            // The method group resolves to the private overload that takes ref EventArguments,
            // which matches the notifier's delegate.
            PanelEvents.notifier.Regist("LOGIN_GAME_SUCCESS", InitEvent);                    
        }

        public void RemoveEvent()
        {           
            PanelEvents.notifier.Remove("LOGIN_GAME_SUCCESS", InitEvent);
        }

        private void InitEvent(ref EventArguments e)
        {
            Init();
        }

        public void Init()
        {
            // The table reference is read again in case it was replaced after construction.
            _list = TBL.X_BattlePassLevelUpReward.Data.list;
            //初始化升级奖励 和 挑战任务
            DataPlayerInfo dp = SimpleSingleton<DataManager>.Instance.PlayerInfo;
            if (dp != null && dp.RoleInfo != null)
            {
                proto.PbRoleActivityInfo actInfo = dp.RoleInfo.activity_info;
                // Returning here skips the list building below, so the reward lists keep their
                // previous value, which is null on the first call.
                if (actInfo == null) { return; }
                BcData = actInfo.battle_card;
                PayData = dp.RoleInfo.pay_info;
                Refresh();
            }
            // Also runs without player info; then Seasonid may still be 0, and LevelUpRewardInfos
            // uses the rows whose Season_Id is 0.
            LevelUpRewardInfos();
            ChallengeDataInfos();
        }

        public void Refresh()
        {
            DataPlayerInfo dp = SimpleSingleton<DataManager>.Instance.PlayerInfo;
            if (dp != null && dp.RoleInfo != null)
            {
                proto.PbRoleActivityInfo actInfo = dp.RoleInfo.activity_info;
                if (actInfo == null) { return; }
                BcData = actInfo.battle_card;
                PayData = dp.RoleInfo.pay_info;
            }

            if (BcData == null) { return; }

            // Challenge groups are rebuilt only when the season id changes; reward pages are not
            // rebuilt here.
            if (this.Seasonid != BcData.season_id)
            {
                this.Seasonid = BcData.season_id;
                ChallengeDataInfos();
            }
            // Season 0 means no season; Exp, Level and the other derived values keep their old
            // values.
            if (Seasonid == 0) { return; }

            Exp = BcData.exp;
            Level = BcData.level;

            List<TBL.X_BattlePassLevelUpReward.Data.Values> lists2 = new List<TBL.X_BattlePassLevelUpReward.Data.Values>();
            for (int i = 0; i < _list.Count; i++)
            {
                if (_list[i].Season_Id == Seasonid)
                {
                    lists2.Add(_list[i]);
                }
            }
            TBL.X_BattlePassLevelUpReward.Data.Values values = lists2.Find((TBL.X_BattlePassLevelUpReward.Data.Values x) =>
            {
                return x.Level == Level;
            });
            // If the current level has no row, the error is logged and LevelExp and
            // ActivityEndTime keep their previous values.
            if (values == null)
            {
                Debug.LogErrorFormat("X_BattlePassLevelUpReward 表查询不到数据 level == {0}", Level);
                return;
            }
            LevelExp = values.LevelUp_Exp;
            TBL.X_BattlePass.Data.Values battleValues = null;
            TBL.X_BattlePass.Data.map.TryGetValue(Seasonid, out battleValues);
            if (battleValues == null)
            {
                return;
            }
            ActivityEndTime = (uint)TimeUtil.GetSellTimeStamp(battleValues.Date_end_dt);
        }

        private void LevelUpRewardInfos()
        {
            this.LevelMax = 1;
            List<TBL.X_BattlePassLevelUpReward.Data.Values> cfgList = new List<TBL.X_BattlePassLevelUpReward.Data.Values>();
            for (int i = 0; i < _list.Count; i++)
            {
                if (_list[i].Season_Id == Seasonid)
                {
                    cfgList.Add(_list[i]);
                }
            }

            LevelUpRewardDataList = new List<LevelUpRewardData>(cfgList.Count);
            // The capacity is only a hint. One page is added before the loop, so even a season
            // with no rows has one empty page and GetPageCnt returns 1.
            HomePageDataList = new List<HomePageData>(cfgList.Count / 8);
            HomePageData pageData = new HomePageData();
            HomePageDataList.Add(pageData);

            for (int i = 0, len = cfgList.Count; i < len; ++i)
            {
                if (LevelMax < cfgList[i].Level)
                    LevelMax = cfgList[i].Level;

                LevelUpRewardData data = new LevelUpRewardData(cfgList[i], i);
                LevelUpRewardDataList.Add(data);

                // Rows are packed in table order, and a new page starts only when the next reward
                // would exceed 8 slots. Example: sizes 1, 2, 3, 2 fill exactly 8 and share a page,
                // and a following size-1 reward (9 > 8) opens page two.
                if (pageData.PageSize + data.ItemSize > PageSize)
                {
                    pageData = new HomePageData();
                    HomePageDataList.Add(pageData);
                }

                pageData.AddItem(data);
            }
        }

        private void ChallengeDataInfos()
        {
            if (Seasonid == 0) { return; }//如果没有赛季id 不加载挑战任务配表
            List<TBL.X_BattlePassChallenge.Data.Values> cfgList = TBL.X_BattlePassChallenge.Data.list;
            BattleCardChallengeData challengeData = null;
            // Created on the first call and cleared on each rebuild, so only the current season's
            // groups remain.
            if (ChallengeDataDic == null)
            {
                ChallengeDataDic = new Dictionary<int, BattleCardChallengeData>();
            }
            ChallengeDataDic.Clear();
            for (int i = 0; i < cfgList.Count; i++)
            {
                TBL.X_BattlePassChallenge.Data.Values val = cfgList[i];
                if (val.Season_ID != Seasonid)
                {
                    continue;
                }
                int lv = val.Challenge_Level;
                // The first row of a challenge level creates its group and looks up the reward row
                // with the same level and season.
                if (!ChallengeDataDic.TryGetValue(lv, out challengeData))
                {
                    challengeData = new BattleCardChallengeData();
                    challengeData.ChallengeLv = lv;
                    challengeData.ChallengeList = new List<TBL.X_BattlePassChallenge.Data.Values>();
                    ChallengeDataDic.Add(lv, challengeData);
                    TBL.X_BattlePassChallengeReward.Data.Values rewardCfg = TBL.X_BattlePassChallengeReward.Data.list.Find((TBL.X_BattlePassChallengeReward.Data.Values x) =>
                    {
                        return x.Challenge_Level == lv && x.Season_ID == Seasonid;
                    });
                    // Without a matching reward row the method returns at once; this group stays
                    // in the dictionary with no rows and a null RewardCfg, and later rows are not
                    // processed.
                    if (rewardCfg == null) { return; }
                    challengeData.RewardCfg = rewardCfg;
                }
                challengeData.ChallengeList.Add(val);
            }
        }

        public BattleCardChallengeData GetChanllengeData(int pLv)
        {
            BattleCardChallengeData data = null;
            // Returns null for an unknown level; ChallengeDataDic exists only after a nonzero
            // season was loaded.
            ChallengeDataDic.TryGetValue(pLv, out data);
            return data;
        }

        public PbChallenge GetChallengeSeverData(int pLv)
        {
            // pLv is 1-based: level 1 reads index 0, and a level above the list count gives null.
            if (BcData == null || BcData.challenge_list == null || pLv > BcData.challenge_list.Count)
            {
                return null;
            }
            return BcData.challenge_list[pLv - 1];
        }

        public Dictionary<int, BattleCardChallengeData> ChallengeDataDic;

        public int GetChallengesViewCount()
        {
            // Two challenge groups per view row, so 5 groups need ceil(2.5) = 3 rows.
            return ChallengeDataDic != null ? Mathf.CeilToInt(ChallengeDataDic.Count / 2f) : 0;
        }

        public int GetPageCnt()
        {
            // Requires Init to have built the pages.
            return HomePageDataList.Count;
        }

        /// <summary>
        /// Rounds remaining time up to whole days: 90000 seconds left gives 90000 / 86400 ≈ 1.04,
        /// so 2 days. It returns 0 once the end is reached, and also while ActivityEndTime is still
        /// 0.
        /// </summary>
        public int GetActivityDays()
        {
            uint nowServerTime = SimpleSingleton<DataManager>.Instance.GlobalData.CurServerTime;

            if (ActivityEndTime <= nowServerTime)
            {
                // 已过期
                return 0;
            }
            else
            {
                uint secondsLeft = ActivityEndTime - nowServerTime;
                int ret = Mathf.CeilToInt((float)secondsLeft / 86400f);

                if (ret < 1)
                    ret = 1;

                return ret;
            }
        }

        /// <summary>
        /// pIndex is a reward's position in the season list (LevelUpRewardData.Index); pIsNor picks
        /// the normal state list, otherwise the premium one. A nonzero state counts as claimed, and
        /// an index past the list end counts as not claimed.
        /// </summary>
        public bool CheckReceived(int pIndex, bool pIsNor)
        {
            if (pIsNor)
            {
                if (BcData.plain_rewards_state.Count > pIndex)
                {
                    return BcData.plain_rewards_state[pIndex] > 0;
                }
                return false;
            }
            else
            {
                if (BcData.specially_rewards_state.Count > pIndex)
                {
                    return BcData.specially_rewards_state[pIndex] > 0;
                }
                return false;
            }
        }

        public TBL.X_BattlePass.Data.Values GetCurBattlePass()
        {
            // Season 0 has no config row, so callers get null.
            if (Seasonid == 0)
                return null;

            TBL.X_BattlePass.Data.Values values = null;
            TBL.X_BattlePass.Data.map.TryGetValue(Seasonid, out values);
            return values;
        }

        public HomePageData GetPageData(int pIndex)
        {
            // Logs when called before Init, but still indexes the list.
            if (HomePageDataList == null)
            {
                Debugger.LogError("BattleCardModel 初始化 尚未完完成");
            }
            return HomePageDataList[pIndex];
        }

        public void SetExpData(ClientGameFinalReport pExpData)
        {
            ExpData = pExpData;
        }

        public void SetExpData2(ClientPushBattleCardLevelNotify pExpData)
        {
            ExpData2 = pExpData;
        }

        public int GetLvUpLeave()
        {
            // Number of levels left until the season's highest configured level.
            return LevelMax - Level;
        }

        /// <summary>
        /// Walks rewards in list order up to the current level and stops at the first level above
        /// it, so the rows are expected in ascending level order. It returns true on the first
        /// unclaimed normal reward with a positive type and count, or on an unclaimed premium
        /// reward when the premium card is owned. It also updates Level from BcData.
        /// </summary>
        public bool CheckHomeRed()
        {
            if (Seasonid == 0) return false;

            if (BcData == null) return false;
            Level = BcData.level;
            bool masterPass = BcData.has_specially_card;

            for (int i = 0, len = LevelUpRewardDataList.Count; i < len; ++i)
            {
                LevelUpRewardData item = LevelUpRewardDataList[i];
                if (item.CfgData.Level > Level)
                    break;

                if (item.CfgData.Normal_RewardType > 0 && item.CfgData.Normal_RewardCount > 0 &&
                    BcData.plain_rewards_state != null && item.Index < BcData.plain_rewards_state.Count && BcData.plain_rewards_state[item.Index] == 0)
                {
                    return true;
                }

                // Stops the walk at the first index past the premium state list, so any later
                // normal rewards are not checked either.
                if (item.Index >= BcData.specially_rewards_state.Count) break;

                if (masterPass && item.PremiumReward.Count > 0 &&
                    BcData.specially_rewards_state[item.Index] == 0)
                {
                    return true;
                }
            }

            return false;
        }

        public bool CheckChallenge()
        {
            if (Seasonid == 0) return false;

            for (int i = 0, len = BcData.challenge_list.Count; i < len; ++i)
            {
                // True as soon as any challenge entry is in the CAN_REWARDS state.
                if (BcData.challenge_list[i].get_rewards_state == (uint)BATTLE_CARD_REWARDS_STATE.CAN_REWARDS)
                {
                    return true;
                }
            }

            return false;
        }

        public bool CheckMainRed()
        {
            return CheckHomeRed() || CheckChallenge();
        }

        public int GetCardPayInfo()
        {
            int isHave = 0;//0 没有 1 普通 2 超级 3 赛季 4 钻石
            var values = GetCurBattlePass();
            if (values == null)
            {
                return isHave;
            }
            int needNorCard = values.NormalCard_RechargeID;
            int needSuperCard = values.SuperCard_RechargeID;
            int needSeasonCard = values.SeasonPass_RechargeID;
            int needDigital = values.digital_RechargeID;

            // Normal (1) and super (2) matches can be overwritten by later entries, while season
            // (3) or digital (4) return at once. Example: purchases [super, normal] give 1, and
            // [normal, season] give 3.
            for (int i = 0, len = PayData.pay_battle_card_info.Count; i < len; ++i)
            {
                PbPayDetailInfo item = PayData.pay_battle_card_info[i];
                uint id = item.id;

                if (id == (uint)needNorCard)
                {
                    isHave = 1;
                }
                else if (id == (uint)needSuperCard)
                {
                    isHave = 2;
                }
                else if (id == (uint)needSeasonCard)
                {
                    isHave = 3;
                    return isHave;
                }
                else if (id == (uint)needDigital)
                {
                    isHave = 4;
                    return isHave;
                }
            }

            return isHave;
        }

        /// <summary>
        /// 是否开启
        /// </summary>
        public bool IsSeasonOpen()
        {
            if (Seasonid == 0) return false;
            TBL.X_BattlePass.Data.Values battleCardData = GetCurBattlePass();
            // GetCurBattlePass can return null for an unconfigured season, which counts as not
            // open.
            if (battleCardData == null) return false;
            int start = TimeUtil.GetSellTimeStamp(battleCardData.Date_start_dt);
            int end = TimeUtil.GetSellTimeStamp(battleCardData.Date_end_dt);
            // Open means the server time lies within the configured start and end, both inclusive.
            uint curdt = SimpleSingleton<DataManager>.Instance.GlobalData.CurServerTime;
            //时间内是否开启
            bool curOpen = curdt >= start && curdt <= end;
            return curOpen;
        }

        #region data model
        #region IDisposable Support
        private bool mDisposed = false;

        /// <summary>
        /// Only sets the flag; the cached data is kept.
        /// </summary>
        public void Dispose()
        {
            if (mDisposed)
                return;

            mDisposed = true;
        }
        #endregion

        /// <summary>
        /// Begin clears the buffer, AddInfo appends one line, and PrintLog shows everything
        /// collected in a tip.
        /// </summary>
        public void Begin()
        {
            infos.Length = 0;
        }

        public void AddInfo(string ifo)
        {
            infos.AppendLine(ifo);
        }

        public void PrintLog()
        {
            UIPanelManager.ShowTipsWithBtn(infos.ToString(), null, null);
        }
        #endregion
    }

    /// <summary>
    /// One challenge level of the current season: its config rows and its reward row, built by
    /// ChallengeDataInfos.
    /// </summary>
    public class BattleCardChallengeData
    {
        public int ChallengeLv;
        public List<TBL.X_BattlePassChallenge.Data.Values> ChallengeList;
        public TBL.X_BattlePassChallengeReward.Data.Values RewardCfg;
    }

    public class ItemModel
    {
        public PbRoleMission svrData;
        public TBL.X_BattlePassChallenge.Data.Values configData;

        /// <summary>
        /// Pairs a server mission with its X_BattlePassChallenge row keyed by mission id;
        /// configData is null when no row matches.
        /// </summary>
        public ItemModel(PbRoleMission svr)
        {
            svrData = svr;
            int key = (int)svrData.id;
            if (!TBL.X_BattlePassChallenge.Data.map.TryGetValue(key, out configData))
            {
                return;
            }
        }
    }

    /// <summary>
    /// One level-up reward row with its position in the season list (Index, used to read the claim
    /// state lists) and its non-empty premium rewards.
    /// </summary>
    public class LevelUpRewardData
    {
        public TBL.X_BattlePassLevelUpReward.Data.Values CfgData;
        public int ItemSize; // 1, 2, 3 个Item
        public List<DataVal<int, int, int>> PremiumReward;

        public int Index;

        public LevelUpRewardData(TBL.X_BattlePassLevelUpReward.Data.Values pVal, int pIndex)
        {
            CfgData = pVal;
            Index = pIndex;

            PremiumReward = new List<DataVal<int, int, int>>(3);
            // Premium_RewardCount and FxID are read at the same index, so they must be at least as
            // long as Premium_RewardType.
            for (int i = 0, len = CfgData.Premium_RewardType.Length; i < len; ++i)
            {
                int type = CfgData.Premium_RewardType[i];
                int cnt = CfgData.Premium_RewardCount[i];
                if (type > 0 && cnt > 0)
                {
                    PremiumReward.Add(new DataVal<int, int, int>(type, cnt, CfgData.FxID[i]));
                }
            }

            // Slot size from the premium count: 0 to 2 rewards take 1 slot, 3 to 4 take 2, and 5
            // or more take 3.
            if (PremiumReward.Count <= 2)
            {
                ItemSize = 1;
            }
            else if (PremiumReward.Count > 2 && PremiumReward.Count < 5)
            {
                ItemSize = 2;
            }
            else
            {
                ItemSize = 3;
            }
        }
    }

    /// <summary>
    /// One reward page; PageSize here counts the slots used so far, not the capacity.
    /// </summary>
    public class HomePageData
    {
        public int PageSize;
        public List<LevelUpRewardData> RewardDataList = new List<LevelUpRewardData>(6);
        /// <summary>
        /// Sentinels, so the first AddItem sets both bounds; an empty page is in range for no
        /// level.
        /// </summary>
        public int MinLevel = int.MaxValue;
        public int MaxLevel = int.MinValue;

        public void AddItem(LevelUpRewardData pData)
        {
            RewardDataList.Add(pData);
            PageSize += pData.ItemSize;

            int lv = pData.CfgData.Level;
            if (MinLevel > lv)
            {
                MinLevel = lv;
            }
            if (lv > MaxLevel)
            {
                MaxLevel = lv;
            }
        }

        public bool InRange(int pLv)
        {
            if (pLv >= MinLevel && pLv <= MaxLevel)
                return true;
            return false;
        }
    }

    /// <summary>
    /// Plain triple; in LevelUpRewardData it holds reward type, count and FxID.
    /// </summary>
    public class DataVal<X, Y, Z>
    {
        public X Val1;
        public Y Val2;
        public Z Val3;

        public DataVal() { }

        public DataVal(X pVal1, Y pVal2, Z pVal3)
        {
            Val1 = pVal1;
            Val2 = pVal2;
            Val3 = pVal3;
        }
    }

    public class ChallengeItemData
    {
        public int mChallenge_Level;//对应挑战奖励的字典的key 或者 对应战令挑战的等级
    }
}
