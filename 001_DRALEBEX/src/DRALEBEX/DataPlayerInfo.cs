/*
 * Keeps the logged-in player's server role snapshot and friend caches, and answers the client's
 * questions about heroes, cards, skins, items, currencies, ranks, shops, runes, payment and
 * penalties. The RoleInfo setter stores the first snapshot whole and afterwards merges each
 * non-null section of later updates into it. Most getters read mRoleInfo without a null check, so
 * that setter must run first. Friend lists join the uid lists in RoleSocialInfo and RolePlatInfo
 * against icon records cached by UpdatePlayersDetails and UpdatePlatPlayersDetails. Time-limited
 * states are judged against DataManager's GlobalData.CurServerTime, and static X_* tables and mall
 * config supply thresholds.
 */
using UnityEngine;
using proto;
using System.Collections.Generic;
using System;
using System.Linq;
using TBL;
using dataconfig;
using static DRALEBEX.StateEnum;
using X_Activity = TBL.X_Activity;
using X_Card = TBL.X_Card;
using X_Hero = TBL.X_Hero;
using X_Item = TBL.X_Item;
using X_MysteryMall = TBL.X_MysteryMall;
using X_PlayerHead = TBL.X_PlayerHead;
using X_RaffleGroup = TBL.X_RaffleGroup;
using X_RuneV3_Hero = TBL.X_RuneV3_Hero;

namespace DRALEBEX
{
    //玩家信息管理器
    public class DataPlayerInfo : IDataManager
    {
        /// <summary>
        /// Field codes accepted by GetCurDrawDataByType, each selecting one field of
        /// mall_info.mystery_box_info; callers may pass them as int or uint.
        /// </summary>
        public enum EMysterBoxInfoType
        {
            PRICE = 1,
            PRICE_TYPE = 2,
            GROUPID = 3,
            DRAW_TYPE = 4,
            TIMES = 5,
            /// <summary>
            /// ITEMID and BuyID both resolve to item_buy in GetCurDrawDataByType, so the two codes
            /// always return the same number.
            /// </summary>
            ITEMID = 6,
            BuyID = 7,
            ENDTIME = 8,

        }
        /// <summary>
        /// The same mystery box fields under the names the box store screen uses; the old group id is
        /// the group the box data holds until it is reloaded.
        /// </summary>
        public enum eDrawDataType
        {
            BoxPrice = EMysterBoxInfoType.PRICE,
            BoxQualityType = EMysterBoxInfoType.PRICE_TYPE,
            Box_curr_groupId = EMysterBoxInfoType.GROUPID,
            /// <summary>
            /// Shares its numeric value with Box_curr_groupId, so both names read the same group_id
            /// field through GetCurDrawDataByType.
            /// </summary>
            Box_old_groupId = EMysterBoxInfoType.GROUPID,
            BoxType = EMysterBoxInfoType.DRAW_TYPE,
            /// <summary>
            /// Maps to ITEMID, so it reads item_buy.
            /// </summary>
            BoxFreeType = EMysterBoxInfoType.ITEMID,
            Box_next_group_time = EMysterBoxInfoType.ENDTIME,
        }
        /// <summary>
        /// Level-up push data set through LevelUpNoteData; while it is non-null, GetRurnGrooveCount
        /// takes the slot count from it rather than from the role's slot flags.
        /// </summary>
        private ClientPushAddLevel mClientPushAddLevel;
        /// <summary>
        /// Server role snapshot; null until the RoleInfo setter first runs, after which later
        /// updates replace its sections one by one instead of replacing the object.
        /// </summary>
        PbRoleInfo mRoleInfo = null;
        /// <summary>
        /// Icon records used for game friends, invitations and blacklist entries;
        /// UpdatePlayersDetails keeps one record per uid by removing any old record before
        /// appending the new one.
        /// </summary>
        List<PbRoleIconInfo> mPlayersIconInfoList = new List<PbRoleIconInfo>();//好友头像信息列表
        /// <summary>
        /// Platform friend accounts; IsFriend, GetAllFriendsInfo and GetPlatFriendsInfo walk it in
        /// order and join each uid against the platform icon cache.
        /// </summary>
        public List<AccountFriendInfo> RolePlatInfo = new List<AccountFriendInfo>();              //platform好友基本信息

        /// <summary>
        /// Icon records for platform friends, filled by UpdatePlatPlayersDetails and looked up by
        /// uid in GetAllFriendsInfo, GetPlatFriendsInfo and GetRoleDetailsByUid.
        /// </summary>
        List<PbRoleIconInfo> mPlayersIconPlatInfoList = new List<PbRoleIconInfo>();                //好友平台头像信息列表

        /// <summary>
        /// Game friend, invitation and blacklist uid lists; most friend getters treat null as no
        /// social data, but GetFriendPointByUid needs it set.
        /// </summary>
        public PbRoleSocialInfo RoleSocialInfo;//好友社交列表
        /// <summary>
        /// Client-side flag that the IsFreeHeroOver getter ORs with the store's free-hero feature
        /// switch.
        /// </summary>
        private bool mIsFreeHeroOver;
        /// <summary>
        /// Guard that makes SetRuneTestData run its body once per instance.
        /// </summary>
        private bool isInited;

        public DataPlayerInfo()
        {
        }
        #region 赛季
        public PbGameStat GetGameSeasonData()
        {
            // Requires a role snapshot with rank data; there is no null fallback here, unlike
            // IsGrandMaster.
            return mRoleInfo.rank_info.season_stat;
        }
        /// <summary>
        /// 判断自己是否是王者
        /// </summary>
        /// <returns></returns>
        public bool IsGrandMaster()
        {
            // Before any snapshot has arrived this reports false instead of throwing.
            if (mRoleInfo == null)
                return false;
           return mRoleInfo.rank_info.is_grand_master;
        }
        public uint GetCurMatchServerZoneid()
        {
            // Stays 0 until a role snapshot exists, so callers can treat 0 as unknown zone.
            uint zone = 0;
            if (mRoleInfo != null)
            {
                zone = mRoleInfo.desc_info.zone;
            }

            return zone;
        }
        #endregion 赛季
        #region 任务
        //获取成就任务
        public PbRoleMissionInfo GetMissionInfo
        {
            // Reads straight from the snapshot, so it throws before RoleInfo has been set.
            get { return mRoleInfo.mission_info; }
        }

        //获取每日任务
        public PbRoleDailyMissionInfo GetDailyInfo
        {
            get { return mRoleInfo.daily_mission_info; }
        }

        //是否有新的每日任务
        public bool HaveNewDailyRedPoint()
        {
            // Returns true at the first mission in state 2; null missions are skipped, and a null
            // daily info or empty list gives false.
            bool redPoint = false;
            PbRoleDailyMissionInfo pbData = GetDailyInfo;
            if (pbData != null)
            {
                if (pbData.mission_list.Count > 0)
                {
                    for (int i = 0, count = pbData.mission_list.Count; i < count; ++i)
                    {
                        PbRoleNewMission missionInfo = pbData.mission_list[i];
                        if (missionInfo != null)
                        {
                            if (missionInfo.state == 2)//已完成
                            {
                                redPoint = true;
                                return redPoint;
                            }
                        }
                    }
                }
            }
            return redPoint;
        }

        //是否有可领取每日任务点数奖励
        public bool HaveNewDailyTaskRewardToRedeem()
        {
            // Only bit 0 of the daily mission red-point mask is tested; other bits of the mask
            // have no effect here.
            return (RoleInfo.mission_info.daily_mission_red_point & (1 << 0)) > 0;;
        }

        //是否有可领取每日宝箱
        public bool HaveDailyTreasureChestToRedeem()
        {
            // Unlocked rewards are those whose activity threshold is met and whose one-based id is
            // not in redeemed_activity_reward.
            PbRoleMissionInfo missinInfo2 = RoleInfo.mission_info;

            int activity =   missinInfo2.activity;
            List<X_Activity.Data.Values> actList = X_Activity.Data.list;
            
            
            bool redPoint = false;

            // Example: activity 60, thresholds 30, 60 and 90, redeemed {1}: row 0 is met but
            // claimed, row 1 (id 2) is met and unclaimed, so the result becomes true; row 2 is not
            // met.
            for (int i = 0; i < actList.Count; i++)
            {
                X_Activity.Data.Values pd = actList[i];
                // A null row is skipped but still consumes its index, so later rows keep their id
                // = index + 1 mapping.
                if (pd == null)
                {
                    continue;
                }

                bool activityRuquire = activity >= pd.activity_number; //活跃度需求
                bool haveGot = missinInfo2.redeemed_activity_reward.Contains((uint)(i + 1));//id比数组index+1，因为数组index从开始

                // OR-accumulates instead of returning early, so the whole table is always scanned.
                redPoint |= activityRuquire && !haveGot;//有满足需求的并且并未被领取，则可领取
            }
            return redPoint;
        }

        //是否有可领取成就任务
        public bool HaveNewAchievementRewardToRedeem()
        {
            // Only bit 0 of the achievement red-point mask is tested.
            return (RoleInfo.mission_info.achievement_red_point & (1 << 0)) > 0;
        }
        #endregion 任务
        #region 英雄
        /// <summary>
        /// 根据英雄ID获取英雄已得卡ID
        /// </summary>
        /// <param name="heroId"></param>
        /// <returns></returns>
        public uint GetGettedOnCardByHeroId(uint heroId)
        {
            // Starts from the hero's equipped card; a missing hero leaves it 0, which triggers the
            // fallback below.
            uint card_id = 0;
            PbHero heroInfo = GetHeroData(heroId);

            if (heroInfo != null)
            {
                card_id = heroInfo.card_id;
            }

            // An unset or inactive equipped card is replaced by the hero's auto-granted card from
            // the card config. When no such config exists the original value stays, so an inactive
            // equipped id can still come back, and 0 comes back when there is neither.
            if (card_id == 0 || !IsCardActive(heroId, (int)card_id))
            {
                var defaultCard = CardConfigExt.GetAutoGetCardByHeriId((int)heroId);
                if (defaultCard != null)
                {
                    card_id = (uint)defaultCard.id;
                }
            }

            return card_id;
        }
        /// <summary>
        /// 卡牌是否激活，包括限时活动时间也算在内
        /// </summary>
        /// <param name="heroId"></param>
        /// <param name="cardId"></param>
        /// <returns></returns>
        public bool IsCardActive(uint heroId, int cardId)
        {
            // A card is active when it sits in the hero's card_list with a permanent get_time, or
            // with an expire_time still ahead of server time. Heroes missing from hero_list and
            // cards rejected by cardIsFinish are never active.
            PbHero heroInfo = GetHeroData(heroId);
            //激活状态值为 get_time / expire_time
            if (heroInfo != null && cardIsFinish(cardId))
            {
                List<PbCard> cardLst = heroInfo.card_list;

                for (int i = 0, count = cardLst.Count; i < count; ++i)
                {
                    PbCard card = cardLst[i];

                    // Example: get_time 0, expire_time 5000, server time 4999 gives true; at 5000
                    // it gives false because the comparison is strict.
                    if (card.id == cardId && (card.get_time > 0 || (card.expire_time > 0 && SimpleSingleton<DataManager>.Instance.GlobalData.CurServerTime < card.expire_time)))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private bool cardIsFinish(int cardId)
        {
            // Looks the card up in mall config with -1 as the type argument. A card with no mall
            // entry passes; an entry whose first initialbuy_type value is 2 makes the card count
            // as unavailable everywhere cardIsFinish is checked.
            x_mall_conf mallInfo = UIGlobalFunction.Instance.GetMallInfoByItemId(cardId, -1);
            if (mallInfo != null && mallInfo.initialbuy_type[0] == 2)
                return false;
          return true;
        }

        /// <summary>
        /// 卡牌数据上有激活信息
        /// 卡牌是否激活，包括限时活动时间也算在内
        /// 英雄选择界面展示
        /// </summary>
        /// <param name="heroId"></param>
        /// <param name="cardId"></param>
        /// <returns></returns>
        public bool IsCardActiveOnSelectHero(uint heroId, int cardId)
        {
            // Same rules as IsCardActive, used for the hero selection screen.
            PbHero heroInfo = GetHeroData(heroId);
            //激活状态值为 get_time / expire_time
            if (heroInfo != null && cardIsFinish(cardId))
            {
                List<PbCard> cardLst = heroInfo.card_list;

                for (int i = 0, count = cardLst.Count; i < count; ++i)
                {
                    PbCard card = cardLst[i];
                    // When network mode is off, the first card in the hero's list satisfies the
                    // test whatever its id, so offline any card reads as active provided the hero
                    // has at least one card and passes cardIsFinish.
                    if ((card.id == cardId && (card.get_time > 0 || (card.expire_time > 0 && SimpleSingleton<DataManager>.Instance.GlobalData.CurServerTime < card.expire_time))) || VMConfig.NetworkMode == false)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public List<int> GetCardsByHeroId(uint heroId)
        {
            // Lists every configured card id for the hero in config order, owned or not; an empty
            // list when the config has none.
            List<int> idList = new List<int>();
            List<X_Card.Data.Values> cardLst = CardConfigExt.GetCardConfigListByHeroId((int)heroId);
            if (cardLst != null)
            {
                for (int i = 0, count = cardLst.Count; i < count; ++i)
                {
                    X_Card.Data.Values card = cardLst[i];
                    idList.Add(card.id);
                }
            }

            return idList;
        }

        /// <summary>
        /// 卡牌数据上有激活信息
        /// </summary>
        /// <param name="heroId"></param>
        /// <returns></returns>
        public bool IsHeroOpened(uint heroId)
        {
            // All three must hold: the hero has an entry in hero_list (owned, trial or otherwise),
            // its hero-type mall entry has active == 1, and UIGlobalFunction does not report it
            // locked.
            PbHero heroInfo = GetHeroData(heroId);
            x_mall_conf mallInfo = UIGlobalFunction.Instance.GetMallInfoByItemId((int)heroId, (int)dataconfig.E_ArticleType.EAT_HERO);

            if (heroInfo != null && mallInfo != null && mallInfo.active == 1 && !UIGlobalFunction.Instance.IsHeroOrSkinBeenLock((int)heroId))
            {
                return true;
            }

            return false;
        }

        public bool isSkinOpend(int SkinId)
        {
            // Only the skin's mall entry and lock state are checked; whether the player owns the
            // skin plays no part.
            x_mall_conf mallInfo = UIGlobalFunction.Instance.GetMallInfoByItemId(SkinId, (int)dataconfig.E_ArticleType.EAT_SKIN);
            if (mallInfo != null && mallInfo.active == 1 && !UIGlobalFunction.Instance.IsHeroOrSkinBeenLock(SkinId))
            {
                return true;
            }
            return false; ;
        }

        public bool ShowHeroSystemRedPoint1()
        {
            // Tests bit 1 (value 2) of the hero section's red_point mask, reading through the
            // DataManager singleton's PlayerInfo.
            return (SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.hero_info.red_point & 2) != 0;
        }

        public bool ShowHeroSystemRedPoint()
        {
            // True as soon as any hero, or any skin of any hero, carries a positive red_point;
            // false for an empty hero list.
            List<PbHero> pds = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.hero_info.hero_list;
            for (int i = 0, count = pds.Count; i < count; i++)
            {
                PbHero pdat = pds[i];
                if (pdat.red_point > 0)
                {
                    return true;
                }

                if (ShowHeroSkinRedPoint(pdat.skin_list))
                {
                    return true;
                }
            }
            return false;
        }

        public bool ShowHeroSkinRedPoint(List<PbSkin> list)
        {
            for (int i = 0, count = list.Count; i < count; ++i)
            {
                if (list[i].red_point > 0)
                {
                    return true;
                }
            }
            return false;
        }

        //对于已知英雄获取英雄详细信息
        /// <summary>
        /// 获取指定id英雄的数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public PbHero GetActiveHeroDataByHeroID(uint id)
        {
            // Heroes that fail IsHeroActive give null even when hero_list holds an entry for them.
            if (IsHeroActive(id))
            {
                PbHero hero = GetHeroData(id);
                return hero;
            }
            return null;
        }

        //查询英雄是否激活
        public bool IsHeroActive(uint heroId)
        {
            // Active means permanently owned, in an unexpired trial, or inside a limited-free
            // window; the latter two are strict comparisons against server time.
            DataGlobal dataGlobal = SimpleSingleton<DataManager>.Instance.GlobalData;
            List<PbHero> heroList = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.hero_info.hero_list;
            PbHero hero = GetHeroData(heroId);
            if (hero != null)
            {
                // Example: get_time 0, expire_time 0, limit_free_end_time 1000 and server time 900
                // give true; at 1000 both time tests fail and the result is false.
                if (hero.get_time > 0 || dataGlobal.CurServerTime < hero.expire_time || dataGlobal.CurServerTime < hero.limit_free_end_time)
                {
                    return true;
                }
            }

            return false;
        }

        public bool IsHeroRedPoint(uint heroId)
        {
            // True only when an entry with this id has a positive red_point; requires a role
            // snapshot.
            List<PbHero> heroList = mRoleInfo.hero_info.hero_list;

            for (int i = 0, count = heroList.Count; i < count; ++i)
            {
                PbHero hero = heroList[i];
                if (hero.id == heroId && hero.red_point > 0)
                {
                    return true;
                }
            }

            return false;
        }

        //查询英雄是否试用
        public bool IsHeroTrailing(int heroId)
        {
            // Only expire_time is checked, so a permanently owned hero that also carries a future
            // expire_time reports true here, whereas IsTrialHero and IsTrailHero also require
            // get_time == 0.
            DataGlobal dataGlobal = SimpleSingleton<DataManager>.Instance.GlobalData;
            List<PbHero> heroList = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.hero_info.hero_list;

            for (int i = 0, count = heroList.Count; i < count; ++i)
            {
                PbHero hero = heroList[i];

                if (hero.id == heroId && dataGlobal.CurServerTime < hero.expire_time)
                {
                    return true;
                }
            }

            return false;
        }

        //返回英雄试用剩余时间
        /// <summary>
        /// heroID:英雄ID
        /// 返回的剩余时间的单位是秒
        /// </summary>
        /// <returns></returns>
        public long GetHeroTrailTime(int heroId)
        {
            // Seconds left, as expire_time minus server time, from the first entry with this id
            // and a future expiry; 0 when the hero is absent, has no expiry or has expired.
            // Example: expire 5000, now 4200 gives 800.
            long leftTime = 0;

            DataGlobal dataGlobal = SimpleSingleton<DataManager>.Instance.GlobalData;
            List<PbHero> heroList = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.hero_info.hero_list;
            for (int i = 0, count = heroList.Count; i < count; ++i)
            {
                PbHero hero = heroList[i];
                if (hero.id == heroId && hero.expire_time > 0)
                {
                    if (dataGlobal.CurServerTime < hero.expire_time)
                    {
                        leftTime = hero.expire_time - dataGlobal.CurServerTime;
                        return leftTime;
                    }
                }
            }
            return leftTime;
        }

        public long GetTarilSkinTime(int heroId, int skinId)
        {
            // Returns expire_time minus server time for the first matching skin without clamping,
            // so an expired skin, or one with expire_time 0, gives zero or a negative value. 0 is
            // returned when the hero or skin is not found.
            long leftTime = 0;

            DataGlobal dataGlobal = SimpleSingleton<DataManager>.Instance.GlobalData;
            List<PbHero> heroList = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.hero_info.hero_list;
            for (int i = 0; i < heroList.Count; ++i)
            {
                PbHero hero = heroList[i];
                if (hero.id == heroId)
                {
                    List<PbSkin> skinList = hero.skin_list;
                    for (int j = 0; j < skinList.Count; ++j)
                    {
                        PbSkin skin = skinList[j];
                        if (skinId == skin.id)
                        {
                            leftTime = skin.expire_time - dataGlobal.CurServerTime;
                            return leftTime;
                        }
                    }
                }
            }
            return leftTime;
        }

        //英雄限免
        public bool IsLimitedTimeHero(uint heroId)
        {
            // Only the limited-free window is compared; ownership and trial expiry are not looked
            // at.
            PbHero hero = GetHeroData(heroId);
            if (hero != null)
            {
                DataGlobal dataGlobal = SimpleSingleton<DataManager>.Instance.GlobalData;
                return hero.limit_free_end_time > dataGlobal.CurServerTime;
            }

            return false;
        }


        //查询该英雄是否激活为永久样式
        /// <summary>
        /// 根据英雄ID获取改英雄否是永久获得
        /// </summary>
        /// <param name="heroId"></param>
        /// <returns></returns>
        public bool IsHeroGet(uint heroId)
        {
            // Any entry with this id and a nonzero get_time counts; trial-only entries with just
            // an expire_time do not.
            List<PbHero> heroList = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.hero_info.hero_list;

            for (int i = 0, count = heroList.Count; i < count; ++i)
            {
                PbHero hero = heroList[i];
                if (hero.id == heroId && hero.get_time > 0)
                {
                    return true;
                }
            }

            return false;
        }

        //查询玩家永久英雄总数
        public int GetTotalHeroCnt()
        {
            // Counts heroes with a nonzero get_time; trial-only and limited-free heroes are left
            // out. Requires a role snapshot.
            int total_cnt = 0;

            List<PbHero> heroList = mRoleInfo.hero_info.hero_list;
            for (int i = 0; i < heroList.Count; ++i)
            {
                if (heroList[i].get_time > 0)
                {
                    ++total_cnt;
                }
            }

            return total_cnt;
        }

        //查询英雄皮肤是否获得
        /// <param name="skinId">英雄皮肤ID==5位==KKYYY 其中KK=英雄ID(10-99)  YYY=皮肤ID(001-999) </param>
        /// <returns></returns>
        public bool IsSkinGet(uint heroId, uint skinId)
        {
            // Only permanent ownership (get_time > 0) counts; trial skins and skins of heroes
            // absent from hero_list give false.
            PbHero hero = GetHeroData(heroId);

            if (hero != null)
            {
                List<PbSkin> skinList = hero.skin_list;

                for (int i = 0; i < skinList.Count; ++i)
                {
                    PbSkin skin = skinList[i];
                    if (skinId == skin.id && skin.get_time > 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// 获取已永久获得的英雄皮肤总数
        /// </summary>
        /// <returns></returns>
        public int GetTotalSkinCnt()
        {
            // Counts permanently owned skins across all heroes, including skins whose id ends in
            // 1, which GetPermanentSkinCountByHeroId skips.
            int total_cnt = 0;

            List<PbHero> heroList = mRoleInfo.hero_info.hero_list;
            for (int i = 0; i < heroList.Count; ++i)
            {
                for (int j = 0; j < heroList[i].skin_list.Count; ++j)
                {
                    if (heroList[i].skin_list[j].get_time > 0)
                    {
                        ++total_cnt;
                    }
                }
            }

            return total_cnt;
        }

        //查询该道具是否已获得
        public bool IsRuneOwner(uint runeId)
        {
            // Needs an entry with this id and a positive count; an entry whose count has dropped
            // to 0 reads as not owned.
            List<PbRoleRune> runeList = mRoleInfo.rune_info.rune_list;

            for (int i = 0, count = runeList.Count; i < count; ++i)
            {
                PbRoleRune prop = runeList[i];
                if (prop.id == runeId && prop.count > 0)
                {
                    return true;
                }
            }

            return false;
        }
        public List<uint> GetActiveHerosId()
        {
            // Keeps heroes with a nonzero get_time whose expire_time is 0 or still ahead; trial
            // heroes without get_time never appear, unlike in IsHeroActive.
            List<uint> heroList = new List<uint>();

            List<PbHero> pbs = mRoleInfo.hero_info.hero_list;
            for (int i = 0, count = pbs.Count; i < count; ++i)
            {
                PbHero pp = pbs[i];
                if (pp.get_time > 0)
                {
                    if (pp.expire_time == 0 || (pp.expire_time > 0 && SimpleSingleton<DataManager>.Instance.GlobalData.CurServerTime < pp.expire_time))
                    {
                        heroList.Add(pp.id);
                    }
                }
            }

            return heroList;
        }

        public List<PbHero> GetPermanentHeros()
        {
            // Returns the permanently owned hero entries in hero_list order; the list is new, the
            // entries are the ones held in role data.
            List<PbHero> heroList = new List<PbHero>();

            for (int i = 0; i < mRoleInfo.hero_info.hero_list.Count; ++i)
            {
                PbHero hero = mRoleInfo.hero_info.hero_list[i];
                if (hero.get_time > 0)
                {
                    heroList.Add(hero);
                }
            }
            return heroList;
        }
        //英雄封装
        public PbHero GetHeroData(uint heroId)
        {
            // Linear search returning the first entry with this id, or null; requires a role
            // snapshot. Most hero, card and skin queries in this class go through it.
            List<PbHero> heroLst = mRoleInfo.hero_info.hero_list;
            for (int i = 0, count = heroLst.Count; i < count; ++i)
            {
                PbHero hero = heroLst[i];

                if (hero.id == heroId)
                {
                    return hero;
                }
            }

            return null;
        }

        public bool IsTrialHero(uint heroId)
        {
            // Trial means not permanently owned and with an expiry still ahead of server time.
            PbHero hero = GetHeroData(heroId);

            if (hero != null && hero.get_time == 0
                    && hero.expire_time > SimpleSingleton<DataManager>.Instance.GlobalData.CurServerTime)
            {
                return true;
            }

            return false;
        }
        #endregion 英雄
        #region 玩家头像管理
        public AccountFriendInfo GetPlatUIDInfo(UInt64 uid)
        {
            // First platform friend with this uid, or null when none matches or the list itself is
            // null.
            if (RolePlatInfo == null)
            {
                return null;
            }
            for (int i = 0, count = RolePlatInfo.Count; i < count; ++i)
            {
                AccountFriendInfo record = RolePlatInfo[i];

                if (record.uid == uid)
                {
                    return record;
                }
            }

            return null;
        }
        public void UpdatePlayersDetails(List<PbRoleIconInfo> roleInfo)
        {
            // Upserts by uid: an existing record is removed and the new one appended, so refreshed
            // records move to the end of the cache. Duplicate uids within one call leave the last
            // one. A null input leaves the cache untouched.
            if (roleInfo == null || mPlayersIconInfoList == null)
            {
                return;
            }

            for (int i = 0, count = roleInfo.Count; i < count; ++i)
            {
                PbRoleIconInfo item = roleInfo[i];
                PbRoleIconInfo localInfo = mPlayersIconInfoList.Find(delegate(PbRoleIconInfo record)
                {
                    return record.uid == item.uid;
                });

                if (localInfo == null)
                {
                    mPlayersIconInfoList.Add(item);
                }
                else
                {
                    mPlayersIconInfoList.Remove(localInfo);
                    mPlayersIconInfoList.Add(item);
                }
            }
        }

        public void UpdatePlatPlayersDetails(List<PbRoleIconInfo> roleInfo)
        {
            // Same uid upsert as UpdatePlayersDetails but into the platform icon cache; it returns
            // early when the input or RolePlatInfo is null.
            if (roleInfo == null || RolePlatInfo == null)
            {
                return;
            }

            for (int i = 0, count = roleInfo.Count; i < count; ++i)
            {
                PbRoleIconInfo item = roleInfo[i];
                PbRoleIconInfo localInfo = mPlayersIconPlatInfoList.Find(delegate(PbRoleIconInfo record)
                {
                    return record.uid == item.uid;
                });

                if (localInfo == null)
                {
                    mPlayersIconPlatInfoList.Add(item);
                }
                else
                {
                    mPlayersIconPlatInfoList.Remove(localInfo);
                    mPlayersIconPlatInfoList.Add(item);
                }
            }
        }

        public ulong GetFriendPointByUid(ulong uid)
        {
            // Needs RoleSocialInfo to be set; a uid not in the friend list gives 0 points.
            List<PbSocialFriend> friendList = RoleSocialInfo.friend_list;

            for (int i = 0, count = friendList.Count; i < count; ++i)
            {
                PbSocialFriend item = friendList[i];
                if (item.uid == uid)
                {
                    return item.friend_point;
                }
            }

            return 0;
        }

        public int GetFriendCount()
        {
            // 0 when social data has not arrived or carries no friend list.
            if (RoleSocialInfo == null || RoleSocialInfo.friend_list == null)
            {
                return 0;
            }

            return RoleSocialInfo.friend_list.Count;
        }

        public List<PbRoleIconInfo> GetFriendsInfoList()
        {
            // Friends come out in friend_list order as the cached icon records themselves. Friends
            // whose record has not arrived through UpdatePlayersDetails are left out, so the count
            // can be lower than GetFriendCount.
            List<PbRoleIconInfo> res = new List<PbRoleIconInfo>();
            if (RoleSocialInfo == null)
            {
                return res;
            }

            List<PbSocialFriend> friendList = RoleSocialInfo.friend_list;
            for (int i = 0, count = friendList.Count; i < count; ++i)
            {
                PbSocialFriend item = friendList[i];
                PbRoleIconInfo player = mPlayersIconInfoList.Find(delegate(PbRoleIconInfo it)
                {
                    return it.uid == item.uid;
                });

                if (player != null)
                {
                    res.Add(player);
                }
            }
            return res;
        }

        public List<PbRoleIconInfo> GetFriendsInfoSortByRankLevel( bool includeMySelf = false )
        {
            List<PbRoleIconInfo> res = GetFriendsInfoList();
            // The self entry is built fresh from role info and is not stored in any cache, so
            // repeated calls create new objects.
            ulong mySelfUID = GetMyUID();
            if(includeMySelf)
            {
                PbRoleIconInfo mySelf = new PbRoleIconInfo();
                mySelf.uid = mySelfUID;
                mySelf.name = mRoleInfo.desc_info.name;
                mySelf.level = mRoleInfo.basic_info.level;
                mySelf.rank_level = mRoleInfo.rank_info.level;
                mySelf.image_id = mRoleInfo.desc_info.image_id;
                mySelf.rank_star = mRoleInfo.rank_info.star;
                mySelf.is_grand_master = mRoleInfo.rank_info.is_grand_master;
                res.Add(mySelf);
            }
            // Order: rank level high to low, then star high to low, then the player before friends
            // at equal rank and star, then uid ascending. Example: two friends at rank 5 with
            // stars 2 and 3 put the star-3 friend first.
            res.Sort(delegate(PbRoleIconInfo item1, PbRoleIconInfo item2)
            {
                //段位排名 由高-低
                if (item1.rank_level != item2.rank_level)
                {
                    return item2.rank_level - item1.rank_level;
                }

                //段位星级 由高-低
                if (item1.rank_star != item2.rank_star)
                {
                    return item2.rank_star - item1.rank_star;
                }

                //玩家自己优先级最高
                int item1self = item1.uid == mySelfUID ? 1 : 0;
                int item2self = item2.uid == mySelfUID ? 1 : 0;
                if (item1self != item2self)
                {
                    return item2self - item1self;
                }

                //uid排序
                return (int)(item1.uid - item2.uid);
            });

            return res;
        }

        public List<PbRoleIconInfo> GetFriendsInfoSortByOnlineState()
        {
            List<PbRoleIconInfo> res = GetFriendsInfoList();
            // Online players come first, then the more recent last_online_time, then uid. Example:
            // two offline friends last online at 200 and 150 put the 200 one first. The time step
            // also runs between two online friends whose times differ.
            res.Sort(delegate(PbRoleIconInfo item1, PbRoleIconInfo item2)
            {
                int item1online = item1.is_online ? 1 : 0;
                int item2online = item2.is_online ? 1 : 0;

                //用户在线状态 在线-离线
                if (item1online != item2online)
                {
                    return item2online - item1online;
                }

                //离线时长 即上次最后在线时间 由近-远
                if (item1.last_online_time != item2.last_online_time)
                {
                    return (int)(item2.last_online_time - item1.last_online_time);
                }
                //两者都在线，或者两个上次离线是为同一时间
                return (int)(item1.uid - item2.uid);
            });

            return res;
        }

        public List<PbRoleIconInfo> GetAllFriendsInfo()
        {
            // Starts from game friends, then appends platform friends whose uid is not already
            // present and whose icon record is cached, so a player on both lists appears once,
            // with the game record.
            List<PbRoleIconInfo> res = GetFriendsInfoList();
            if (RolePlatInfo != null)
            {
                for (int i = 0, count = RolePlatInfo.Count; i < count; ++i)
                {
                    AccountFriendInfo item = RolePlatInfo[i];
                    int findIdx = res.FindIndex(friendInfo => { return friendInfo.uid == item.uid; });
                    if (findIdx < 0)
                    {
                        PbRoleIconInfo player = mPlayersIconPlatInfoList.Find(delegate(PbRoleIconInfo it)
                        {
                            return it.uid == item.uid;
                        });

                        if (player != null)
                        {
                            res.Add(player);
                        }
                    }
                }
            }

            // Unlike GetFriendsInfoSortByOnlineState, last_online_time is compared only when both
            // are offline, so two online players fall straight to uid order.
            res.Sort(delegate(PbRoleIconInfo item1, PbRoleIconInfo item2)
            {
                int item1online = item1.is_online ? 1 : 0;
                int item2online = item2.is_online ? 1 : 0;

                //用户在线状态 在线-离线
                if (item1online != item2online)
                {
                    return item2online - item1online;
                }

                //离线时长 即上次最后在线时间 由近-远
                if (item1.last_online_time != item2.last_online_time && item1online == 0 && item2online == 0)
                {
                    return (int)(item2.last_online_time - item1.last_online_time);
                }
                //两者都在线，或者两个上次离线是为同一时间
                return (int)(item1.uid - item2.uid);
            });

            return res;
        }

        /// <summary>
        /// 获取平台好友信息
        /// </summary>
        /// <returns></returns>
        public List<PbRoleIconInfo> GetPlatFriendsInfo()
        {
            // Returns null when RolePlatInfo is null, but an empty list when it holds no usable
            // entries.
            List<PbRoleIconInfo> res = new List<PbRoleIconInfo>();

            if (RolePlatInfo == null)
            {
                return null;
            }

            List<AccountFriendInfo> roleinfolist = RolePlatInfo;
            for (int i = 0, count = roleinfolist.Count; i < count; ++i)
            {
                // The loop stops at the first tourist account, so any entries after it are not
                // returned even if they are not tourists.
                if (roleinfolist[i].account_type == (int)EAccountType.AT_TOURIST)
                {
                    break;
                }
                AccountFriendInfo item = roleinfolist[i];
                PbRoleIconInfo player = mPlayersIconPlatInfoList.Find(delegate (PbRoleIconInfo it)
                {
                    return it.uid == item.uid;
                });

                if (player != null)
                {
                    res.Add(player);
                }
            }
            // Same ordering as GetAllFriendsInfo: online first, offline by recency, otherwise uid.
            res.Sort(delegate (PbRoleIconInfo item1, PbRoleIconInfo item2)
            {
                int item1online = item1.is_online ? 1 : 0;
                int item2online = item2.is_online ? 1 : 0;

                //用户在线状态 在线-离线
                if (item1online != item2online)
                {
                    return item2online - item1online;
                }

                //离线时间 即上次最后在线时间 由近-远
                if (item1.last_online_time != item2.last_online_time && item1online == 0 && item2online == 0)
                {
                    return (int)(item2.last_online_time - item1.last_online_time);
                }
                //两者都在线，或者两个上次离线是为同一时间
                return (int)(item1.uid - item2.uid);
            });
            return res;
        }

        /// <summary>
        /// 判断某user是否是你的好友
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public bool IsFriend(ulong uid)
        {
            // Game friends are checked first, then platform friends; either list may be missing.
            if (RoleSocialInfo != null && RoleSocialInfo.friend_list != null)
            {
                List<PbSocialFriend> pbSoc = RoleSocialInfo.friend_list;
                for (int i = 0, count = pbSoc.Count; i < count; ++i)
                {
                    PbSocialFriend friend = pbSoc[i];
                    if (uid == friend.uid)
                    {
                        return true;
                    }
                }
            }
            if (RolePlatInfo != null)
            {
                List<AccountFriendInfo> pbSoc = RolePlatInfo;
                for(int i =0,count = pbSoc.Count; i<count;++i)
                {
                    AccountFriendInfo friend = pbSoc[i];
                    if(uid==friend.uid)
                    {
                        return true;
                    }

                }
                
            }

            return false;
        }

        /// <summary>
        /// 不是好友则为新人
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public bool IsNewFriend(ulong uid)
        {
            // Any uid not found on either friend list, including the player's own, counts as new.
            bool isFri = IsFriend(uid);

            return !isFri;
        }

        public int GetOnlineFriendsCount()
        {
            // Counts online entries in the merged GetAllFriendsInfo list, so friends without a
            // cached icon record are never counted.
            List<PbRoleIconInfo> friends = GetAllFriendsInfo();
            int onlineCount = 0;
            for (int i = 0, count = friends.Count; i < count; ++i)
            {
                PbRoleIconInfo item = friends[i];
                if (item.is_online)
                {
                    ++onlineCount;
                }
            }
            return onlineCount;
        }

        public PbRoleIconInfo GetRoleDetailsByUid(ulong uid)
        {
            // Search order: game icon cache, then platform icon cache, then, for the player's own
            // uid, a record built from role info. Any other unknown uid gives null.
            PbRoleIconInfo player = null;
            if (mPlayersIconInfoList.Count > 0)
            {
                for (int i = 0; i < mPlayersIconInfoList.Count; ++i)
                {
                    PbRoleIconInfo it = mPlayersIconInfoList[i];
                    if (it != null && it.uid == uid)
                    {
                        player = it;
                        return player;
                    }
                }
            }

            if (mPlayersIconPlatInfoList.Count > 0)
            {
                for (int i = 0; i < mPlayersIconPlatInfoList.Count; ++i)
                {
                    PbRoleIconInfo it = mPlayersIconPlatInfoList[i];
                    if (it != null && it.uid == uid)
                    {
                        player = it;
                        return player;
                    }
                }
            }

            if (player == null)
            {
                ulong currentUID = GetMyUID();

                if (uid == currentUID)
                {
                    // The self record fills name, rank level, level, gender and image only; uid,
                    // star and online state keep their defaults.
                    player = new PbRoleIconInfo
                    {
                        name = mRoleInfo.desc_info.name,
                        rank_level = mRoleInfo.rank_info.level,
                        level = mRoleInfo.basic_info.level,
                        gender = (int)mRoleInfo.desc_info.gender,
                        image_id = mRoleInfo.desc_info.image_id,
                    };
                }
            }

            return player;
        }

        public bool HaveInvitation()
        {
            // False when no social data has arrived.
            return RoleSocialInfo == null ? false : RoleSocialInfo.invitation_list.Count > 0;
        }

        public List<PbRoleIconInfo> GetInvitationInfo()
        {
            if (RoleSocialInfo == null)
            {
                return null;
            }
            // One entry per invitation, in order. List.Find yields null for inviters without a
            // cached record, so the list can contain null elements. Missing social data gives null
            // rather than an empty list.
            List<PbRoleIconInfo> res = new List<PbRoleIconInfo>();
            List<PbSocialInvitation> inviteList = RoleSocialInfo.invitation_list;

            for (int i = 0, count = inviteList.Count; i < count; ++i)
            {
                PbSocialInvitation item = inviteList[i];
                res.Add(mPlayersIconInfoList.Find(delegate(PbRoleIconInfo it)
                {
                    return it.uid == item.uid;
                }));
            }

            return res;
        }
        //获取黑名单列表
        public List<PbRoleIconInfo> GetBlackListInfo()
        {
            if (RoleSocialInfo == null)
            {
                return null;
            }
            // Same shape as GetInvitationInfo: one entry per blacklisted uid, null where no icon
            // record is cached, and null overall without social data.
            List<PbRoleIconInfo> blackList = new List<PbRoleIconInfo>();
            List<ulong> blackUIDList = RoleSocialInfo.black_list;
            for (int i = 0,count = blackUIDList.Count; i < count; ++i)
            {
                var item = blackUIDList[i];
                blackList.Add(mPlayersIconInfoList.Find(delegate (PbRoleIconInfo it)
                {
                    return it.uid == item;
                }));

            }
            return blackList;
        }
        #endregion 玩家头像管理
        #region 皮肤
        //查询该皮肤是否激活
        public bool GetIsHaveSkin(int HeroId, int SkinId)
        {
            // A skin counts when permanently owned or while its trial expiry is ahead of server
            // time; a matching skin that fails the test does not end the scan.
            PbHero hero = GetHeroData((uint)HeroId);
            if (hero != null)
            {
                List<PbSkin> skin = hero.skin_list;

                for (int i = 0, count = skin.Count; i < count; ++i)
                {
                    PbSkin skinData = skin[i];
                    if (skinData.id == SkinId)
                    {
                        if (skinData.get_time>0 ||skinData.expire_time > SimpleSingleton<DataManager>.Instance.GlobalData.CurServerTime)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        //返回该皮肤的数据
        public PbSkin GetSkinDataById(int heroId, int skinId)
        {
            // Stops at the first hero with this id whether or not the skin is found there; null
            // when no hero or skin matches. Requires a role snapshot.
            PbSkin skin = null;

            foreach (PbHero hero in mRoleInfo.hero_info.hero_list)
            {
                if (hero.id == heroId)
                {
                    for (int i = 0; i < hero.skin_list.Count; ++i)
                    {
                        if (hero.skin_list[i].id == skinId)
                        {
                            skin = hero.skin_list[i];
                            break;
                        }
                    }
                    break;
                }
            }

            return skin;
        }

        //查询皮肤是否试用
        public bool IsTrailSkin(uint heroId, int skinId)
        {
            // Trial means not permanently owned and with an expiry still ahead; an unknown hero or
            // skin gives false.
            PbSkin skin = GetSkinDataById((int)heroId, skinId);
            if (skin != null)
            {
                DataGlobal dataGlobal = SimpleSingleton<DataManager>.Instance.GlobalData;
                return skin.get_time == 0 && skin.expire_time > dataGlobal.CurServerTime;
            }

            return false;
        }

        //查询英雄是否试用
        public bool IsTrailHero(uint heroId)
        {
            // Same rule as IsTrialHero, but scans the hero list through the DataManager singleton
            // instead of GetHeroData.
            DataGlobal dataGlobal = SimpleSingleton<DataManager>.Instance.GlobalData;
            List<PbHero> heroList = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.hero_info.hero_list;
            for (int i = 0, count = heroList.Count; i < count; ++i)
            {
                PbHero hero = heroList[i];
                if (hero.id == heroId && hero.get_time == 0 && dataGlobal.CurServerTime < hero.expire_time)
                {
                    return true;
                }
            }
            return false;
        }

        public int GetHeroGettedOnSkinIdByHeroId(int heroId)
        {
            // The first matching hero's equipped skin_id is used; a missing hero and a skin_id of
            // 0 both fall through to the default skin id from UIGlobalFunction.
            int skinId = 0;

            List<PbHero> heroList = mRoleInfo.hero_info.hero_list;
            for (int i = 0, count = heroList.Count; i < count; ++i)
            {
                PbHero hero = heroList[i];
                if (hero.id == heroId)
                {
                    skinId = (int)hero.skin_id;
                    break;
                }
            }

            if (skinId == 0)//未穿戴皮肤则给默认
            {
                skinId = UIGlobalFunction.Instance.GetHeroDefaultSkinId(heroId);
            }

            return skinId;
        }

        //功能需要，不包含初始皮肤
        public int GetPermanentSkinCountByHeroId()
        {
            // Takes no hero id and counts over every hero, checking only permanently owned skins.
            int skinCount = 0;
            List<PbHero> heroList = mRoleInfo.hero_info.hero_list;
            if (heroList != null)
            {

                for (int i = 0, count = heroList.Count; i < count; ++i)
                {
                    PbHero record = heroList[i];
                    // Looks the hero up again by id; with unique ids this is the same record as
                    // the loop variable.
                    PbHero pbHero = GetHeroData(record.id);
                    List<PbSkin> skinLst = pbHero.skin_list;
                    for (int j = 0, mm = skinLst.Count; j < mm; ++j)
                    {
                        PbSkin ps = skinLst[j];
                        if (ps != null && ps.get_time > 0)
                        {
                            // This is the last decimal digit of the id, and ids ending in 1 are
                            // skipped. Example: owned skins 10001, 10002 and 10011 give digits 1,
                            // 2 and 1, so the count is 1.
                            int latyIndex = (int)ps.id - (int)ps.id / 10 * 10;
                            if (latyIndex != 1)
                                ++skinCount;
                        }
                    }
                }
            }

            return skinCount;
        }
        #endregion 皮肤
        #region 玩家背包
        public List<PbItem> GetBackPackItems()
        {
            // Keeps items that have a row in the item table with a type other than EAT_NULL; items
            // missing from the table are dropped as well.
            List<PbItem> items = new List<PbItem>();
            List<PbItem> pdList = mRoleInfo.inventory_info.item_list;
            for (int i = 0, count = pdList.Count; i < count; ++i)
            {
                PbItem item = pdList[i];
                X_Item.Data.Values itemConfig;
               
                if (X_Item.Data.map.TryGetValue((int)item.id, out itemConfig))
                {
                    if (itemConfig.type != (int)dataconfig.E_ArticleType.EAT_NULL)
                    {
                        items.Add(item);
                    }
                }
            }

            return items;
        }
        public int GetBackPackItemCountById(int id)
        {
            // Returns 0 while any level of the inventory path is null; otherwise the first entry
            // with this id gives its count.
            if (mRoleInfo == null || mRoleInfo.inventory_info == null || mRoleInfo.inventory_info.item_list == null)
            {
                return 0;
            }

            List<PbItem> pdList = mRoleInfo.inventory_info.item_list;
            for (int i = 0, count = pdList.Count; i < count; ++i)
            {
                PbItem item = pdList[i];
                if (id == item.id)
                {
                    return item.count;
                }
            }

            return 0;
        }

        public int GetBackPackItemCount()
        {
            // Sums the counts of every entry, including items that GetBackPackItems filters out;
            // requires a role snapshot.
            int cnt = 0;

            List<PbItem> pdList = mRoleInfo.inventory_info.item_list;
            for (int i = 0, count = pdList.Count; i < count; ++i)
            {
                cnt += pdList[i].count;
            }

            return cnt;
        }
        #endregion 玩家背包
        #region 玩家信息
        public PbRoleInfo RoleInfo
        {
            get
            {
                return mRoleInfo;
            }
            set
            {
                // While no snapshot is held the value is stored as is, null included.
                if (mRoleInfo == null)
                {
                    mRoleInfo = value;
                }
                else
                {
                    // Later updates are partial: each listed section present in value replaces the
                    // held section, absent sections keep their old data, and a null value changes
                    // nothing. Sections not listed here are not taken from later updates.
                    if (value != null && value.basic_info != null)
                    {
                        mRoleInfo.basic_info = value.basic_info;
                    }

                    if (value != null && value.desc_info != null)
                    {
                        mRoleInfo.desc_info = value.desc_info;
                    }

                    if (value != null && value.game_info != null)
                    {
                        mRoleInfo.game_info = value.game_info;
                    }

                    if (value != null && value.hero_info != null)
                    {
                        mRoleInfo.hero_info = value.hero_info;
                    }

                    if (value != null && value.login_info != null)
                    {
                        mRoleInfo.login_info = value.login_info;
                    }
                    if (value != null && value.register_info != null)
                    {
                        mRoleInfo.register_info = value.register_info;
                    }
                    if (value != null && value.inventory_info != null)
                    {
                        mRoleInfo.inventory_info = value.inventory_info;
                    }

                    if (value != null && value.buff_info != null)
                    {
                        mRoleInfo.buff_info = value.buff_info;
                    }

                    if (value != null && value.mission_info != null)
                    {
                        mRoleInfo.mission_info = value.mission_info;
                    }

                    if (value != null && value.daily_mission_info != null)
                    {
                        mRoleInfo.daily_mission_info = value.daily_mission_info;
                    }

                    if (value != null && value.rune_info != null)
                    {
                        mRoleInfo.rune_info = value.rune_info;
                    }

                    if (value != null && value.rank_info != null)
                    {
                        mRoleInfo.rank_info = value.rank_info;
                    }

                    if (value != null && value.setting_info != null)
                    {
                        mRoleInfo.setting_info = value.setting_info;
                    }

                    if (value != null && value.mall_info != null)
                    {
                        mRoleInfo.mall_info = value.mall_info;
                    }

                    if (value != null && value.activity_info != null)
                    {
                        mRoleInfo.activity_info = value.activity_info;
                    }

                    if (value != null && value.pay_info != null)
                    {
                        mRoleInfo.pay_info = value.pay_info;
                    }

                    if (value != null && value.extended_info != null)
                    {
                        mRoleInfo.extended_info = value.extended_info;
                    }
                    if (value != null &&value.mission_info !=null)
                    {
                        mRoleInfo.mission_info = value.mission_info;
                    }
                    if (value != null && value.mystery_mall_info !=null)
                    {
                        mRoleInfo.mystery_mall_info = value.mystery_mall_info;
                    }
                 }
            }
        }

        public string GetMySelfName()
        {
            // Requires a role snapshot with description data.
            return mRoleInfo.desc_info.name;
        }

        public PbRoleDescInfo GetPlayerRoleDescInfo()
        {
            return mRoleInfo.desc_info;
        }

        public bool HavaAccount()
        {
            return mRoleInfo.desc_info.name_already_set;
        }
        public ulong GetMyUID()
        {
            // 0 before any snapshot arrives, which IsMySelf then compares against.
            return (ulong)(mRoleInfo == null ? 0 : mRoleInfo.register_info.uid);
        }

        public bool IsMySelf(ulong uid)
        {
            return uid == GetMyUID();
        }

        public string GetGoldStr()
        {
            string goldStr = string.Empty;

            if (mRoleInfo == null)
            {
                return goldStr;
            }

            // The stored amount is cast to int before any formatting.
            int cnt = (int)mRoleInfo.basic_info.gold;

            // In the CNH language, amounts of at least a million go through the TEXT_WAN format
            // string as whole ten-thousands. Example: 1,234,567 passes 123 to the format; 999,999
            // prints as 999999. Other languages always print the full number.
            if (MultiLansMgr.Ins.Language == ExtensionMethods.E_LAN.CNH.ToString() && cnt >= 1000000)
            {
                goldStr = ExtensionMethods.GetStringById((int)ETextByte.TEXT_WAN);       //万
                goldStr = string.Format(goldStr, Mathf.FloorToInt(cnt / 10000));
            }
            else
            {
                goldStr = cnt.ToString();
            }

            return goldStr;
        }

        public string GetCouponStr()
        {
            string couponStr = string.Empty;

            if (mRoleInfo == null)
            {
                return couponStr;
            }

            // Same display rule as GetGoldStr, applied to the coupon balance.
            int cnt = (int)mRoleInfo.basic_info.coupon;

            if (MultiLansMgr.Ins.Language == ExtensionMethods.E_LAN.CNH.ToString() && cnt >= 1000000)
            {
                couponStr = ExtensionMethods.GetStringById((int)ETextByte.TEXT_WAN);       //万
                couponStr = string.Format(couponStr, Mathf.FloorToInt(cnt / 10000));
            }
            else
            {
                couponStr = cnt.ToString();
            }

            return couponStr;
        }
        public string GetEnergyStr()
        {
            string energyStr = string.Empty;

            if (mRoleInfo == null)
            {
                return energyStr;
            }

            // Same display rule as GetGoldStr, applied to energy.
            int cnt = (int)mRoleInfo.basic_info.energy;

            if (MultiLansMgr.Ins.Language == ExtensionMethods.E_LAN.CNH.ToString() && cnt >= 1000000)
            {
                energyStr = ExtensionMethods.GetStringById((int)ETextByte.TEXT_WAN);       //万
                energyStr = string.Format(energyStr, Mathf.FloorToInt(cnt / 10000));
            }
            else
            {
                energyStr = cnt.ToString();
            }

            return energyStr;
        }

        public string GetEssenceStr()
        {
            string energyStr = string.Empty;

            if (mRoleInfo == null)
            {
                return energyStr;
            }

            // Same display rule as GetGoldStr, applied to essence.
            int cnt = (int)mRoleInfo.basic_info.essence;

            if (MultiLansMgr.Ins.Language == ExtensionMethods.E_LAN.CNH.ToString() && cnt >= 1000000)
            {
                energyStr = ExtensionMethods.GetStringById((int)ETextByte.TEXT_WAN);       //万
                energyStr = string.Format(energyStr, Mathf.FloorToInt(cnt / 10000));
            }
            else
            {
                energyStr = cnt.ToString();
            }

            return energyStr;
        }

        //碎片数量
        public int GetHeroDebristCount()
        {
            // Hero fragments are held as a backpack item rather than a basic_info field;
            // GetNowMoney relies on this for EAT_HERO_FRAG.
            var count = GetBackPackItemCountById(9005);
            return count;
        }

        public string GetDiaMondStr()
        {
            string diamondStr = string.Empty;

            if (mRoleInfo == null)
            {
                return diamondStr;
            }

            // Same display rule as GetGoldStr, applied to diamonds.
            int cnt = (int)mRoleInfo.basic_info.diamond;

            if (MultiLansMgr.Ins.Language == ExtensionMethods.E_LAN.CNH.ToString() && cnt >= 1000000)
            {
                diamondStr = ExtensionMethods.GetStringById((int)ETextByte.TEXT_WAN);       //万
                diamondStr = string.Format(diamondStr, Mathf.FloorToInt(cnt / 10000));
            }
            else
            {
                diamondStr = cnt.ToString();
            }

            return diamondStr;
        }

        public string GetRuneStr()
        {
            string runeStr = string.Empty;

            if (mRoleInfo == null)
            {
                return runeStr;
            }

            // Same display rule as GetGoldStr, applied to rune chips.
            int cnt = (int)mRoleInfo.basic_info.rune_chip;

            if (MultiLansMgr.Ins.Language == ExtensionMethods.E_LAN.CNH.ToString() && cnt >= 1000000)
            {
                runeStr = ExtensionMethods.GetStringById((int)ETextByte.TEXT_WAN);       //万
                runeStr = string.Format(runeStr, Mathf.FloorToInt(cnt / 10000));
            }
            else
            {
                runeStr = cnt.ToString();
            }

            return runeStr;
        }

        public int GetNowMoney(int MoneyType)
        {
            // Maps an article type to the player's balance; hero fragments come from the backpack,
            // and unknown types or a missing snapshot give 0.
            int money = 0;

            if (mRoleInfo != null)
            {
                PbRoleBasicInfo basic = mRoleInfo.basic_info;
                switch (MoneyType)
                {
                    case (int)dataconfig.E_ArticleType.EAT_GOLD:
                        return basic.gold;
                    case (int)dataconfig.E_ArticleType.EAT_DIAMOND:
                        return basic.diamond;
                    case (int)dataconfig.E_ArticleType.EAT_COUPON:
                        return basic.coupon;
                    case (int)dataconfig.E_ArticleType.EAT_RUNCHIP:
                        return basic.rune_chip;
                    case (int)E_ArticleType.EAT_HERO_FRAG:
                        return GetHeroDebristCount();
                    case (int)E_ArticleType.EAT_PHYSICAL_POWER:
                        return basic.energy;
                    case (int)E_ArticleType.EAT_PRECIOUS_KEY:
                        return basic.silver_key;
                    case (int)E_ArticleType.EAT_HIGH_KEY:
                        return basic.gold_key;
                    case (int)E_ArticleType.EAT_ESSENCE:
                        return basic.essence;
                }
            }

            return money;
        }
        #endregion 玩家信息

        #region 玩家战斗时基础属性
        public int GetCurExp()
        {
            // 0 when the snapshot or its basic section is missing.
            if (mRoleInfo != null && mRoleInfo.basic_info != null)
            {
                return (int)mRoleInfo.basic_info.exp;
            }
            return 0;
        }

        public int GetPlayerCurLevel()
        {
            int cur_level = 0;

            // 0 before any snapshot arrives; a snapshot without basic_info is not guarded.
            if (mRoleInfo != null)
            {
                cur_level = (int)mRoleInfo.basic_info.level;
            }

            return cur_level;
        }

        public int GetPlayerCurRankLevel()
        {
            // Requires a role snapshot with rank data.
            return (int)mRoleInfo.rank_info.level;
        }

        public PbRoleEffectInfo GeyPlayerBattleEffectData()
        {
            return mRoleInfo.extended_info.effect_infos;
        }
        #endregion

        public string GetPlayerName()
        {
            string name = string.Empty;
            // Empty string rather than null when role or description data is missing.
            if (RoleInfo != null && RoleInfo.desc_info != null)
            {
                name = RoleInfo.desc_info.name;
            }
            return name;
        }

        //是否拒绝好友邀请
        public bool ReceiveInvitaionTag
        {
            get { return mRoleInfo.basic_info.reject_friend; }
        }

        public PbRoleGameInfo GetGameInfo()
        {
            return mRoleInfo.game_info;
        }

        public List<PbGameRecord> GetGmaeRecord()
        {
            // Copies the records before sorting so the role's own list keeps its order; the result
            // is sorted newest begin_time first.
            List<PbGameRecord> gameRecords = RoleInfo.game_info.game_record_list;
            List<PbGameRecord> items = new List<PbGameRecord>();

            for (int i = 0, count = gameRecords.Count; i < count; ++i)
            {
                items.Add(gameRecords[i]);
            }

            items.Sort(delegate (PbGameRecord item1, PbGameRecord item2)
            {
                return (int)(item2.begin_time - item1.begin_time);
            });

            return items;
        }

        public int GetPlayerStar()
        {
            return (int)RoleInfo.rank_info.star;
        }

        public int GetPlayerHeadId()
        {
            return (int)RoleInfo.desc_info.image_id;
        }

        public bool IsPlayerInfoRedPoint()
        {
            // True when either the head list or the battle effect list carries a red point.
            return IsPlayerHeadRedPoint() || IsBattleEffectsHaveRedPointer();
        }

        //头像红点
        public bool IsPlayerHeadRedPoint()
        {
            bool ret = false;
            // Stops at the first head image with a positive red_point.
            List<PbImageInfo> heads = RoleInfo.desc_info.image_list;
            for (int i = 0, count = heads.Count; i < count; ++i)
            {
                PbImageInfo info = heads[i];
                if (info.red_point > 0)
                {
                    ret = true;
                    break;
                }
            }

            return ret;
        }

        //特效红点
        public bool IsBattleEffectsHaveRedPointer()
        {
            bool ret = false;
            // ORs every effect item's red_point flag; missing effect data gives false, but
            // extended_info itself must be present.
            PbRoleEffectInfo roleEffects = mRoleInfo.extended_info.effect_infos;
            if (roleEffects != null && roleEffects.items != null)
            {
                List<PbRoleEffectItem> itemList = roleEffects.items;

                for (int i = 0, count = itemList.Count; i < count; ++i)
                {
                    ret |= itemList[i].red_point;
                }
            }
            return ret;
        }

        //判断该头像是否激活
        public bool GetHeadIsActive(int headId, out int isNeedRedPoint)
        {
            // A head counts when permanently owned, or when its trial expiry is ahead and server
            // time is known (non-zero).
            uint curTime = SimpleSingleton<DataManager>.Instance.GlobalData.CurServerTime;
            List<PbImageInfo> lst = RoleInfo.desc_info.image_list;
            // Stays 0 unless a matching active head is found, in which case it carries that head's
            // red_point.
            isNeedRedPoint = 0;

            for (int i = 0; i < lst.Count; ++i)
            {
                PbImageInfo tItem = lst[i];

                if (tItem.get_time > 0 || (tItem.expire_time>curTime && curTime>0))
                {
                    if (tItem.id == headId)
                    {
                        isNeedRedPoint = (int)tItem.red_point;
                        return true;
                    }

                }
            }

            return false;
        }
        
        //判断该头像获得时间
        public int GetHeadGetTime(int headId)
        {
            // Gives get_time for a permanent head, expire_time for an unexpired trial head, else
            // 0. GetHeadList uses it as a recency key, so trial heads are ranked by their expiry.
            List<PbImageInfo> lst = RoleInfo.desc_info.image_list;
            uint curTime = SimpleSingleton<DataManager>.Instance.GlobalData.CurServerTime;

            for (int i = 0; i < lst.Count; ++i)
            {
                PbImageInfo tItem = lst[i];
                if (tItem.get_time > 0)
                {
                    if (tItem.id == headId)
                    {
                        return (int)tItem.get_time;
                    }
                }
                else if(tItem.expire_time >0 && tItem.id == headId && tItem.expire_time > curTime)
                    return (int)tItem.expire_time;
            }
            return 0;
        }

        public bool isHeadImageUse(int HeadId)
        {
            if (HeadId == RoleInfo.desc_info.image_id)
            {
                return true;
            }
            return false;
        }

        //判断该头像体验剩余时间
        public uint GetHeadTrialLeftTime(int headId)
        {
            // Seconds of trial left; permanent heads, expired trials and an unknown server time
            // give 0. Example: expire 3600, now 3000 gives 600.
            uint curTime = SimpleSingleton<DataManager>.Instance.GlobalData.CurServerTime;
            List<PbImageInfo> lst = RoleInfo.desc_info.image_list;

            for (int i = 0; i < lst.Count; ++i)
            {
                PbImageInfo tItem = lst[i];

                if (tItem.get_time == 0 && tItem.id == headId && tItem.expire_time > curTime && curTime>0)
                {
                    return (uint)tItem.expire_time - curTime;
                }
            }

            return 0;
        }

        public List<X_PlayerHead.Data.Values> GetHeadList()
        {
            // Sorts the table's own list in place, so every reader of X_PlayerHead.Data.list sees
            // the new order. The head in use goes first, then higher GetHeadGetTime, then
            // ascending id.
            List<X_PlayerHead.Data.Values> arr = X_PlayerHead.Data.list;

            arr.Sort(delegate (X_PlayerHead.Data.Values item1, X_PlayerHead.Data.Values item2)
            {
                //使用中情况
                int item1Use = isHeadImageUse(item1.id) ? 1 : 0;
                int item2Use = isHeadImageUse(item2.id) ? 1 : 0;
                if (item1Use == item2Use && item2Use == 0)
                {
                    //获取时间-从近到远
                    int item1Time = GetHeadGetTime(item1.id);
                    int item2Time = GetHeadGetTime(item2.id);
                    // With neither head in use, the later time becomes 1 so that head sorts first;
                    // equal times leave both at 0 for the id step.
                    item1Use = item1Time > item2Time ? 1 : 0;
                    item2Use = item2Time > item1Time ? 1 : 0;
                }

                //id排序
                if (item1Use == item2Use && item2Use == 0)
                {
                    // Swapping in the ids makes the return value item1.id - item2.id. Example: ids
                    // 3 and 7 give -4, so id 3 sorts first.
                    item1Use = item2.id;
                    item2Use = item1.id;
                }
                
                return item2Use - item1Use;
            });

            return arr;
        }

        #region 历史段位
        public List<PbRankHistoryItem> GetRankHistoryData()
        {
            // The first element is the current season, built from season_stat with the season id
            // from GlobalData; past seasons follow. Without a snapshot the list is empty.
            List<PbRankHistoryItem> rankInfoItems = new List<PbRankHistoryItem>();

            if (mRoleInfo != null)
            {
                PbRoleRankInfo rankInfoData = mRoleInfo.rank_info;

                PbGameStat seasonInfo = rankInfoData.season_stat;

                PbRankHistoryItem rankInfoItem = new PbRankHistoryItem();

                for (int i = 0, count = seasonInfo.hero_stat.Count; i < count; ++i)
                {
                    rankInfoItem.heros.Add(seasonInfo.hero_stat[i]);
                }
                rankInfoItem.played_rounds = seasonInfo.played_rounds;
                rankInfoItem.won_rounds = seasonInfo.win_rounds;
                rankInfoItem.top_win_streak = seasonInfo.top_win_streak;
                rankInfoItem.season = SimpleSingleton<DataManager>.Instance.GlobalData.CurGameSeasonId;
                rankInfoItem.rank_level = rankInfoData.level;
                rankInfoItems.Add(rankInfoItem);

                //从下一个写入位置开始按环形顺序加入历史数据
                for (int i = mRoleInfo.rank_info.history_items.Count, j = 0; j < i; ++j)
                {
                    int next_index = (int)mRoleInfo.rank_info.history_next_index + j;
                    next_index = next_index % i;
                    rankInfoItems.Add(mRoleInfo.rank_info.history_items[next_index]);
                }
            }

            return rankInfoItems;
        }
        #endregion

        #region 邮件
        public void SetMailReadTag(UInt32 mailId, bool isRead)
        {
        }
        #endregion
        
        #region 钻石商城

        /// <summary>
        /// 每日免费英雄是否被领取完
        /// </summary>
        public bool IsFreeHeroOver
        {
            get
            {
                // Also reads true when ModelActiveConfig has the store's free-hero feature
                // switched off, whatever value was set.
                return mIsFreeHeroOver || !ModelActiveConfig.IsStoreFreeHeroOpen;
            }
            set
            {
                mIsFreeHeroOver = value;
            }
        }

        public bool GetIsFreeHeroOver()
        {
            // Also over once got_id_list holds 14 or more ids; requires mall_info to be present.
            PbRoleFreeHeroInfo info = mRoleInfo.mall_info.free_hero_info;
            bool isOver = false;
            if (info != null && info.got_id_list != null)
            {
                isOver = info.got_id_list.Count >= 14;
            }
            return IsFreeHeroOver || isOver;
        }

        public int GetLimitGoodsNum(int goodId)
        {
            // Returns the server's bought_count for the good, plus one when a PlayerPrefs entry
            // keyed by the good id holds 1. Goods without a quota entry give 0.
            PbRoleMallInfo mallInfo = mRoleInfo.mall_info;

            if (mallInfo != null && mallInfo.quota_item_list != null && mallInfo.quota_item_list.Count > 0)
            {
                for (int i = 0; i < mallInfo.quota_item_list.Count; i++)
                {
                    PbRoleMallQuotaItem item = mallInfo.quota_item_list[i];
                    if (goodId == item.id)
                    {
                        bool usePlayerPrefs = false;
                        string key = goodId.ToString();
                        int buyTimes = item.bought_count;
                        if (PlayerPrefs.HasKey(key))
                        {
                            // Without a mall config the key is kept but ignored for this call.
                            x_mall_conf mail_conf = UIGlobalFunction.Instance.GetMallItemById(goodId);
                            if ( mail_conf != null )
                            {
                                int buyLimit = mail_conf.buy_limit_num;
                                // When bought_count already equals the configured buy_limit_num
                                // the local key is deleted and the server count is used. Example:
                                // bought 2, limit 3, pref 1 gives 3; bought 3, limit 3 removes the
                                // key and gives 3.
                                if(buyLimit == buyTimes )
                                {
                                    PlayerPrefs.DeleteKey(key);
                                }
                                else
                                {
                                    usePlayerPrefs = PlayerPrefs.GetInt(key) == 1;
                                }
                            }

                        }
                        return usePlayerPrefs ? buyTimes + 1 : buyTimes;
                    }
                }
            }

            return 0;
        }

        public int GetMysterMallisBeenSell(int mysterId)
        {
            // Returns buy_times of the first sold entry with this mall id; an id missing from the
            // mystery mall table, or absent mystery mall data, gives 0.
            List<PbRoleMysteryMallItem> BeenSellList = GetSellOutMysterList();

            X_MysteryMall.Data.Values mysterConfig;
            if (BeenSellList != null && X_MysteryMall.Data.map.TryGetValue(mysterId, out mysterConfig))
            {
                for (int i = 0; i < BeenSellList.Count; i++)
                {
                    PbRoleMysteryMallItem item = BeenSellList[i];
                    if (item.mall_id == mysterId)
                    {
                        return item.buy_times;
                    }
                }
            }

            return 0;
        }

        public int GetMallItemRefreshTimes(int goodId)
        {
            // reset_count of the matching quota entry, or 0 when the good has none.
            var mallInfo = mRoleInfo.mall_info;

            if (mallInfo != null && mallInfo.quota_item_list != null && mallInfo.quota_item_list.Count > 0)
            {
                for (int i = 0; i < mallInfo.quota_item_list.Count; i++)
                {
                    var item = mallInfo.quota_item_list[i];
                    if (goodId == item.id)
                    {
                        return (int)item.reset_count;
                    }
                }
            }

            return 0;
        }

        public bool isMallItemCanRefresh(int goodId)
        {
            // True while the item's reset_count is below the refresh limit from
            // X_PeriodMallItemConfig; goods without a quota entry cannot refresh.
            var mallInfo = mRoleInfo.mall_info;

            if (mallInfo != null && mallInfo.quota_item_list != null && mallInfo.quota_item_list.Count > 0)
            {
                for (int i = 0; i < mallInfo.quota_item_list.Count; i++)
                {
                    var item = mallInfo.quota_item_list[i];
                    if (goodId == item.id)
                    {
                       int refreshTimes = X_PeriodMallItemConfig.GetRefreshTimesByID(goodId);
                        return item.reset_count < refreshTimes;                     
                    }
                }
            }

            return false;
        }
        public List<uint> GetRemoveItemList()
        {
            // Returns null while mall or mystery box data is absent.
            var mallInfo = mRoleInfo.mall_info;
            if (mallInfo != null && mallInfo.mystery_box_info!= null && mallInfo.mystery_box_info.id_unused_list!= null)
            {
                return mallInfo.mystery_box_info.id_remove_list;
            }
            return null;
        }
        public List<uint> GetUnDrawItemList()
        {
            var mallInfo = mRoleInfo.mall_info;
            if (mallInfo != null && mallInfo.mystery_box_info != null && mallInfo.mystery_box_info.id_unused_list != null)
            {
                return mallInfo.mystery_box_info.id_unused_list;
            }

            return null;
        }
        public int GetLuckyWheelTimes()
        {
            // Returns drawn_times + 1 capped at 14, so 0 gives 1 and 13 or more gives 14; no wheel
            // data gives 0.
            var mallInfo = mRoleInfo.mall_info;

            if (mallInfo != null && mallInfo.lucky_wheel_info != null)
            {
                int DrawTimes = (int)mallInfo.lucky_wheel_info.drawn_times;
                DrawTimes = DrawTimes < 14 ? DrawTimes + 1 : 14;
                return DrawTimes;
            }

            return 0;
        }

        public uint GetCurDrawDataByType(uint Type)
        {
            // Casts to int and defers to the int overload, so both take EMysterBoxInfoType codes.
            return GetCurDrawDataByType((int)Type);
        }

        public uint GetCurDrawDataByType(int Type)
        {
            // Unknown codes or missing mystery box data return 0.
            var rleeInfo = mRoleInfo.mall_info;
            if (rleeInfo != null && rleeInfo.mystery_box_info != null)
            {
                var mystery_box_info = rleeInfo.mystery_box_info;
                switch (Type)
                {
                    case (int)EMysterBoxInfoType.DRAW_TYPE:
                        return mystery_box_info.type;
                    case (int)EMysterBoxInfoType.GROUPID:
                        return mystery_box_info.group_id;
                    case (int)EMysterBoxInfoType.PRICE:
                        return mystery_box_info.price;
                    case(int)EMysterBoxInfoType.PRICE_TYPE:
                        return mystery_box_info.price_type;
                    case (int)EMysterBoxInfoType.TIMES:
                        return mystery_box_info.times;
                    case (int)EMysterBoxInfoType.ITEMID:
                        return mystery_box_info.item_buy;
                    case (int)EMysterBoxInfoType.BuyID:
                        return mystery_box_info.item_buy;
                    case (int)EMysterBoxInfoType.ENDTIME:
                        return mystery_box_info.end_time;
                    default:
                        break;
                }
            }
            return 0;
            
        }
        public bool GetFreeRaffleIsOpen()
        {
            // Open when the current time falls in a raffle group window and that group id appears
            // in the raffle table.
            var raffle = X_RaffleGroup.Data.list;

            int gId = GetGroupIdByTime();            //根据时间获取当前的GroupId

            var ls = GetFreeHRaffleList();              //当前已领取列表

            int roundId = GetGroupIdByTime();   //当前组数
            bool isroundOver = false;                   //第一个是默认，只有当GroupId是不同，并且只有当不同的时候当前的领取次数大于14次才算是领取完毕 

            int MailGroupId = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.mall_info.raffle_item_info.current_group_id;
            // A server group id different from the time-based group counts as a fresh round; when
            // they match, 14 or more claimed items close it. Example: time group 3, server group
            // 3, 14 claimed gives closed; server group 2 gives open.
            if (roundId != MailGroupId)
            {
                isroundOver = false;
            }
            else
            {
                isroundOver = ls.Count >= 14;
            }

            for (int i = 0; i < raffle.Count; i++)
            {
               var item = raffle[i];
                if (item.group_id == gId)
                {
                    return true && !isroundOver;
                }
            }

            return false;
        }

        public int GetGroupIdByTime()//根据时间判断该Raffle的开启时间
        {
            // Returns the first raffle row whose window contains server time, with start inclusive
            // and end exclusive; 0 when none match.
            uint ct = SimpleSingleton<DataManager>.Instance.GlobalData.CurServerTime;
            var raffle = X_RaffleGroup.Data.list;

            for (int i = 0; i < raffle.Count; i++)
            {
                var item = raffle[i];

                uint s = TimeUtil.GetUTCTimeStampByDate(item.start_time_dt);
                uint e = TimeUtil.GetUTCTimeStampByDate(item.end_time_dt);
                if (s <= ct && ct < e)
                {
                    return item.group_id;
                }
            }

            return 0;
        }

        public uint GetCurDarwType()
        {
            // 0 when mall or mystery box data is absent.
            var mallInfo = mRoleInfo.mall_info;

            if (mallInfo != null && mallInfo.mystery_box_info != null)
            {
                return mallInfo.mystery_box_info.type;
            }

            return 0;
        }

        public List<uint> GetFreeHeroList()
        {
            // Null when free-hero data or its list is absent; requires mall_info.
            PbRoleFreeHeroInfo info = mRoleInfo.mall_info.free_hero_info;
            if (info != null && info.got_id_list != null)
            {
                return info.got_id_list;
            }
            return null;
        }

        public List<uint> GetFreeHRaffleList()
        {
            // Null when raffle data or its list is absent; requires mall_info.
            PbRoleRaffleItemInfo info = mRoleInfo.mall_info.raffle_item_info;
            if (info != null && info.got_id_list != null)
            {
                return info.got_id_list;
            }

            return null;
        }

        public uint GetNextFreeTime()
        {
            // 0 when free-hero data is absent.
            PbRoleFreeHeroInfo info = mRoleInfo.mall_info.free_hero_info;
            if (info != null)
            {
                return info.next_get_time;
            }
            return 0;
        }

        public uint GetNextRaffleTime()
        {
            // 0 when raffle data is absent.
            PbRoleRaffleItemInfo info = mRoleInfo.mall_info.raffle_item_info;
            if (info != null)
            {
                return info.next_get_time;
            }
            return 0;
        }

        //神秘商店-获取当前刷新出来的神秘商店列表
        public List<int> GetMysterMallList()
        {
            // The returned list is the one in role data; null without mystery mall data.
            PbRoleMysteryMallInfo info = mRoleInfo.mystery_mall_info;
            if (info != null)
            {
                return info.mall_id_list;
            }
            return null;
        }

        //神秘商店-已经售出的神秘商品列表
        public List<PbRoleMysteryMallItem> GetSellOutMysterList()
        {
            // Also backs GetMysterMallisBeenSell; null without mystery mall data.
            PbRoleMysteryMallInfo info = mRoleInfo.mystery_mall_info;
            if (info != null)
            {
                return info.buy_item_list;
            }
            return null;
        }

        //神秘商店-手动刷新次数
        public int GetCurMysterMallRefreshCount()
        {
            // -1 marks missing mystery mall data, distinct from zero manual refreshes.
            PbRoleMysteryMallInfo info = mRoleInfo.mystery_mall_info;
            if (info != null)
            {
                return (int)info.manual_refresh_count;
            }
            return -1;
        }
        
        //神秘商店-下一次刷新时间
        public uint GetNextMysterMallRefreshTime()
        {
            // 0 when mystery mall data is absent.
            PbRoleMysteryMallInfo info = mRoleInfo.mystery_mall_info;
            if (info != null)
            {
                return info.next_refresh_time;
            }
            return 0;
        }
        #endregion
        #region 符文

        public int GetRurnGrooveCount()
        {
            int groove_count = 0;

            // Without level-up push data, counts the set bits of slot_opened_flags, since each
            // flags &= flags - 1 clears the lowest set bit. Example: 0b1011 becomes 0b1010,
            // 0b1000, then 0, giving 3.
            if (mClientPushAddLevel == null)
            {
                ulong flags = mRoleInfo.rune_info.slot_opened_flags;
                ulong openedSlotCount = 0;
                for (openedSlotCount = 0; flags > 0; flags &= flags - 1, ++openedSlotCount)
                {
                }

                groove_count = (int)openedSlotCount;
            }
            else
            {
                // Once level-up data is set it takes precedence even after later role updates,
                // until LevelUpNoteData is set back to null.
                groove_count = (int)(mClientPushAddLevel.new_rune_slot_count);
            }

            return groove_count;
        }

        //新符文系统
        /// <summary>
        /// 这个是作为升级后的回报的数据，内部可能并不正确，为了取得和后台同步数据还是需要小心调用
        /// </summary>
        public ClientPushAddLevel LevelUpNoteData
        {
            get { return mClientPushAddLevel; }
            set { mClientPushAddLevel = value; }
        }

        public int GetRuneOwnNumber(int RuneId)//获取拥有的符文数量
        {
            // Count of the first rune entry with this id, or 0 when the player holds none.
            List<PbRoleRune> rune = RoleInfo.rune_info.rune_list;
            for (int i = 0, count = rune.Count; i < count; ++i)//count=符文数量
            {
                PbRoleRune item = rune[i];
                if (item.id == RuneId)
                {
                    return item.count;
                }
            }
            return 0;
        }

        /// <summary>
        /// 根据职业类型获取符文信息
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public List<PbRuneV3ColorInfo> GetRuneListByOccupationType(StateEnum.EHeroStype type)
        {
            // List position i stands for occupation value i + 1, and that profession's color
            // entries are copied into a new list. Missing v3 data, or an occupation beyond the
            // list, give an empty list.
            List<PbRuneV3ColorInfo> r = new List<PbRuneV3ColorInfo>();
            if (RoleInfo.rune_info.rune_v3_info != null)
            {
                List<PbRuneV3ProfessionInfo> professionInfoList =
                    RoleInfo.rune_info.rune_v3_info.profession_list;
                for (int i = 0, count = professionInfoList.Count; i < count; i++)
                {
                    PbRuneV3ProfessionInfo record = professionInfoList[i];
                    if (i + 1 == (int) type)
                    {
                        //判断是否是当前职业类型
                        r.AddRange(record.color_list);
                    }
                }
            }

            return r;
        }


        //新符文
        public void SetRuneTestData()
        {
            // Fills v3 rune data from the hero and rune tables for every hero that has no entry,
            // then appends four profession entries. The guard makes later calls no-ops, which also
            // keeps profession_list from being appended twice.
            if (isInited)
            {
                return;
            }
            isInited = true;
            for (int i = 0, count = X_Hero.Data.list.Count; i < count; i++)
            {
                X_Hero.Data.Values heroPl = X_Hero.Data.list[i];
                int heroID = heroPl.id;

                PbRuneV3HeroInfo heroPb = null;
                // Creates the v3 container on first use so the loops below have somewhere to
                // write.
                if (mRoleInfo.rune_info.rune_v3_info == null)
                    mRoleInfo.rune_info.rune_v3_info = new PbRoleRuneV3Info();
                if (mRoleInfo.rune_info.rune_v3_info.hero_list != null)
                    heroPb = mRoleInfo.rune_info.rune_v3_info.hero_list.Find(item => item.hero_id == heroID);
                
                if (heroPb == null)
                {
                    heroPb = new PbRuneV3HeroInfo();
                    //“华蓝紫”遍历
                    heroPb.hero_id = (uint) heroID;
                    // page_in_use alternates with table position: even positions get page 1, odd
                    // positions page 2.
                    heroPb.page_in_use = (uint) ((i % 2) + 1);
                    for (int j = 0; j < 2; j++)
                    {
                        // The second page (j == 1) is built only when page 2 is in use or the hero
                        // id is 1010 or lower.
                        if (j == 1 && heroPb.page_in_use != 2 && heroID > 1010)
                            continue;
                        PbSuperRuneV3Page superPagePB = new PbSuperRuneV3Page();
                        for (int color = 0; color < 3; color++)
                        {
                            // For colors 1 to 3, adds the matching rune-hero row id plus j, so
                            // page 1 holds ids one above those on page 0; missing rows are
                            // skipped.
                            X_RuneV3_Hero.Data.Values _runeHeroPL =
                                X_RuneV3_Hero.Data.list.Find(item => item.hero_id == heroID && item.color == color + 1);
                            if (null == _runeHeroPL)
                                continue;
                            superPagePB.replace_rune_color_list.Add((uint) (_runeHeroPL.id + j));
                            // Even hero ids also get the row for the opposite color. Example: an
                            // even hero on page 0 collects ids for colors 1, 3, 2, 2, 3, 1 in that
                            // order.
                            if (heroID % 2 != 0)
                                continue;
                            _runeHeroPL = X_RuneV3_Hero.Data.list.Find(item =>item.hero_id == heroID && item.color == 3 - color);
                            if (null == _runeHeroPL)
                                continue;
                            superPagePB.replace_rune_color_list.Add((uint) (_runeHeroPL.id + j));
                        }

                        heroPb.super_rune_page_list.Add(superPagePB);
                    }

                    mRoleInfo.rune_info.rune_v3_info.hero_list.Add(heroPb);
                }
            }
            // Four professions with three colors each: level i + 5 + 2j, token i * 100, stage i %
            // 2. Example: i = 1 gives levels 6, 8 and 10, token 100 and stage 1.
            for (int i = 0; i < 4; i++)
            {
                PbRuneV3ProfessionInfo pind = new PbRuneV3ProfessionInfo();
                for (int j = 0; j < 3; j++)
                {
                    PbRuneV3ColorInfo pp = new PbRuneV3ColorInfo();
                    pp.level =(uint)( i + 5 + j * 2);
                    pp.token = (i * 100);
                    pind.color_list.Add(pp);
                }

                pind.stage = (uint)(i % 2);
                mRoleInfo.rune_info.rune_v3_info.profession_list.Add(pind);
            }

        }
        public PbRuneV3HeroInfo GetHeroRuneDataById(int heroID)
        {
            // Null when there is no v3 data or no entry for this hero.
            if (mRoleInfo.rune_info.rune_v3_info == null)
                return null;
            PbRuneV3HeroInfo tmpHeroRunePB = mRoleInfo.rune_info.rune_v3_info.hero_list.Find(item => item.hero_id == heroID);
            return tmpHeroRunePB;
        }
        public int GerRuneTokenByOccupationType(StateEnum.EHeroStype occupation, int colorType)//符文令牌
        {
            // Occupation value maps to list position value - 1 and colorType to color position
            // colorType - 1; an out-of-range pair gives 0. Example: occupation 2, color 3 reads
            // profession_list[1].color_list[2].token.
            if (mRoleInfo.rune_info.rune_v3_info == null)
                return 0;
            int token = 0;
            List<PbRuneV3ProfessionInfo> list =
                RoleInfo.rune_info.rune_v3_info.profession_list;
            for (int i = 0, count = list.Count; i < count; i++)
            {
                if (i+1 == (int)occupation)
                {
                    List<PbRuneV3ColorInfo> colorList = list[i].color_list;
                    for (int j = 0, n = colorList.Count; j < n; j++)
                    {
                        if (colorType == j + 1)
                        {
                            token = colorList[j].token;
                            break;
                        }
                    }

                    break;

                }
            }
            return token;
        }

        // 获取当天刷新技能次数
        public int GetConsumedRefreshCountToday()
        {
            // 0 refreshes today when no v3 data exists.
            if (mRoleInfo.rune_info.rune_v3_info == null)
                return 0;
            return (int) (mRoleInfo.rune_info.rune_v3_info.refresh_count);
        }
        //获取累计刷新次数
        public int GetAccumulatedRefreshCount()
        {
            // Returns Int32.MaxValue rather than 0 when no v3 data exists.
            if (mRoleInfo.rune_info.rune_v3_info == null)
                return Int32.MaxValue;
            return (int)(mRoleInfo.rune_info.rune_v3_info.accumulated_refresh_count);
        }

        //根据职业判断该类型的符文是否全部解锁
        public bool IsAllRuneInMaxLevel(StateEnum.EHeroStype occupationType)
        {
            // A profession counts as fully unlocked when its stage is above 0; a missing
            // profession or missing data give false.
            uint state = 0;

            if (mRoleInfo.rune_info.rune_v3_info == null)
                return false;

            List<PbRuneV3ProfessionInfo> list = mRoleInfo.rune_info.rune_v3_info.profession_list;
            for (int i = 0,count = list.Count; i < count; i++)
            {
                PbRuneV3ProfessionInfo racord = list[i];
                if (i + 1 == (int)occupationType)
                {
                    state = racord.stage;
                    break;
                }

            }
            return state > 0;
        }

        /// <summary>
        /// 获取指定职业和颜色符文的当前最大等级
        /// </summary>
        /// <param name="occupationType"></param>
        /// <param name="color"></param>
        /// <returns></returns>
        public int GetCurRuneMaxLevel(int occupationType, int color)
        {
            if (RoleInfo.rune_info.rune_v3_info == null)
                return 0;
            //获取职业的符文信息
            List<PbRuneV3ProfessionInfo> list = RoleInfo.rune_info.rune_v3_info.profession_list;
            // Offset read from constant table entry 132 and added to the lowest level index below.
            int internalLevel = E_ConstantValue.GetIntValue(132);
            for (int i = 0, count = list.Count; i < count; i++)
            {
                PbRuneV3ProfessionInfo racord = list[i];
                if (i + 1 == occupationType)//获取当前职业的状态
                {
                    List<PbRuneV3ColorInfo> colorList = racord.color_list;//获取当前4稀有度的状态数据
                    int maxLevel = Int32.MaxValue;
                    // Takes the lowest level among the other colors, skipping the one asked about.
                    // Example: levels 5, 7 and 9 with color 1 give min(7, 9) = 7.
                    for (int j = 0,jcount = colorList.Count; j < jcount; j++)
                    {
                        if (j + 1 == color)
                            continue;
                        int single = (int)colorList[j].level;
                        maxLevel = maxLevel > single ? single : maxLevel;
                    }
                    //转成index查表
                    List<int> alllevel = UIGlobalFunction.Instance.GetRuneLevelList((uint) maxLevel);
                    int mininternal = alllevel.Min();
                    maxLevel = (mininternal + internalLevel) * 5;
                    return maxLevel;
                }
            }

            return 0;
        }

        //获取通用令牌
        public int GetUniverseToken()
        {
            // 0 before any snapshot arrives.
            if(mRoleInfo != null)
                return (int)mRoleInfo.basic_info.universal_runes_token;

            return 0;
        }

        //获取当前英雄穿戴的符文id
        /// <summary>
        /// 获取当前英雄穿戴的符文id
        /// </summary>
        /// <param name="heroId">英雄id</param>
        /// <param name="pageIndex">第几页</param>
        /// <param name="colorType">稀有度</param>
        /// <returns></returns>
        public uint GetHeroRuneId(int heroId,int pageIndex,int colorType, bool isReplaceData = false)
        {
            uint runeId = 0;
            // Needs v3 rune data. pageIndex is zero-based and must be inside super_rune_page_list;
            // colorType is one-based, so 1 reads element 0.
            var heroInfo = mRoleInfo.rune_info.rune_v3_info.hero_list.Find(item=>item.hero_id== heroId);
            if (heroInfo != null)
            {
                var pageInfo = heroInfo.super_rune_page_list[pageIndex];
                // isReplaceData picks replace_rune_color_list, the list SetRuneTestData fills,
                // over rune_color_list.
                var colorList = isReplaceData ? pageInfo.replace_rune_color_list : pageInfo.rune_color_list;
                // 0 when the hero has no entry or the chosen list is shorter than colorType.
                if (colorList != null && colorList.Count >= colorType)
                {
                    runeId = colorList[colorType - 1];
                }
            }

            return runeId;
        }
        #endregion
        #region 支付
        public bool IsFirstRecharge()//检测是否充值过
        {
            // True while no payment has been made; requires pay data.
            return mRoleInfo.pay_info.paid_times == 0;
        }
        public bool IsHasFirstPaidReward() //首冲是否被领取
        {
            // False when role or pay data is missing.
            if (mRoleInfo == null || mRoleInfo.pay_info == null) return false;
            else return mRoleInfo.pay_info.has_first_paid_reward;
        }
        public bool ISReward() //首充是否已可领取
        {
            // True once paid_times is positive, the opposite of IsFirstRecharge.
            if (mRoleInfo.pay_info.paid_times > 0)
                return true;//首冲阶段

            return false;
        }
        #endregion
        #region 公告活动
        public bool GetSigninReceive()
        {
            // Only bit 0 of the activity red-point mask is tested.
            return (RoleInfo.activity_info.red_point & (1 << 0)) > 0;
        }
        //领取状态  2已领取 0未领取 1未尝试
        public bool GetActivityReceive()
        {
            // True if any operation mission is in state 2.
            List<PbRoleMission> actives = RoleInfo.activity_info.activity_operation;
            for (int i = 0; i < actives.Count; i++)
            {
                if (actives[i].state == 2)
                {
                    return true;
                }
            }

            return false;
        }

        public bool GetActivityReceive2()
        {
            // Checks, in order, the operation red-point mask, operation missions and extended
            // operation missions; any one being set makes it true.
            ulong red1 = RoleInfo.activity_info.activity_operation_red_point;
            if (red1 > 0)
            {
                return true;
            }
            List<PbRoleMission> actives = RoleInfo.activity_info.activity_operation;
            for (int i = 0; i < actives.Count; i++)
            {
                if (actives[i].state == 2)
                {
                    return true;
                }
            }
            List<PbRoleMission> actives2 = RoleInfo.activity_info.activity_operation_ex;
            for (int i = 0; i < actives2.Count; i++)
            {
                if (actives2[i].state == 2)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
        #region 惩罚信息
        public bool IsInPunishment()
        {
            // Compares the punishment end time with server time only; while server time is still
            // 0, any nonzero end time reads as punished, whereas GetPunishmentData also requires a
            // nonzero server time.
            PbRoleGameInfo pbData = mRoleInfo.game_info;

            return pbData.game_punish_till_time > SimpleSingleton<DataManager>.Instance.GlobalData.CurServerTime;
        }

        public PunishMentData GetPunishmentData()
        {
            // Builds a new snapshot each call; the end time and type are copied even when no
            // punishment is active.
            PunishMentData data = new PunishMentData();
            
            PbRoleGameInfo pbData = mRoleInfo.game_info;
            data.IsInPunishimenting = pbData.game_punish_till_time > SimpleSingleton<DataManager>.Instance.GlobalData.CurServerTime
                    && SimpleSingleton<DataManager>.Instance.GlobalData.CurServerTime != 0;
            data.PunishmentEndTime = pbData.game_punish_till_time;
            data.PunishmentType = pbData.game_punish_type;

            return data;
        }

        public uint GetPunishiMentType()
        {
            return mRoleInfo.game_info.game_punish_type;
        }
        #endregion
        #region 清理
        public void Clear()
        {
           
        }
        #endregion 清理

    }
}
