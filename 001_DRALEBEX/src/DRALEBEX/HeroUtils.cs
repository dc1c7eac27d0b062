/*
 * Builds hero lists from the static table TBL.X_Hero.Data.list, using the current player's data to
 * decide which heroes appear and in what order. GetHeroEditorList filters by the table's editor
 * flag only. GetHeroList and GetHeroListCanUseInBattle filter by the player's hero state and then
 * sort with chained comparison keys. IsLimitedHeroActive decides whether an unowned limited-time
 * hero may be used in the current game mode, and the battle list calls it in network mode. Ids
 * above 100000 are dropped by the battle list, by GetHeroInfoById, and by GetHeroList unless
 * containSummon is true.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace DRALEBEX
{
    public class HeroUtils
    {
        /// <summary>
        /// Returns a new list of every row whose show_in_editor equals exactly 1, in table order;
        /// any other value excludes the row, and an empty table gives an empty list.
        /// </summary>
        public static List<TBL.X_Hero.Data.Values> GetHeroEditorList()
        {
            List<TBL.X_Hero.Data.Values> rslt = new List<TBL.X_Hero.Data.Values>();
            int cnt = TBL.X_Hero.Data.list.Count;
            for (int i = 0; i < cnt; ++i)
            {
                var value = TBL.X_Hero.Data.list[i];
                if (value.show_in_editor == 1)
                {
                    rslt.Add(value);
                }
            }

            return rslt;
        }

        /// <summary>
        /// Returns null when no player info is loaded. Otherwise it builds a new list from the
        /// table and sorts it, so callers must handle both null and an empty list.
        /// </summary>
        public static List<TBL.X_Hero.Data.Values> GetHeroList(bool containSummon = false)
        {
            DataPlayerInfo dp = SimpleSingleton<DataManager>.Instance.PlayerInfo;
            if (dp == null)
            {
                return null;
            }

            List<TBL.X_Hero.Data.Values> heroes = new List<TBL.X_Hero.Data.Values>();
            int cnt = TBL.X_Hero.Data.list.Count;

            for (int i = 0; i < cnt; i++)
            {
                TBL.X_Hero.Data.Values h = TBL.X_Hero.Data.list[i];

                //判断是否限期开放
                dataconfig.x_mall_conf limitedInfo = UIGlobalFunction.Instance.GetMallInfoByItemId(h.id, -1);
                // A hero qualifies if it is active, or if it is opened and its mall entry is not
                // inside its limited-time window. An active hero is kept whatever its mall state.
                bool bCondition = (dp.IsHeroActive((uint)h.id) || 
                                  (dp.IsHeroOpened((uint)h.id) && !UIGlobalFunction.Instance.IsMallDataInLimiteTime(limitedInfo, true)));
                if (bCondition)
                {
                    // With containSummon false only ids up to 100000 are kept; with true every
                    // qualifying hero is added.
                    if (containSummon == false)
                    {
                        if (h.id <= 100000)
                        {
                            heroes.Add(h);
                        }
                    }
                    else
                    {
                        heroes.Add(h);
                    }
                }
            }

            // Each key places true before false, checked in this order: active, unblocked, red
            // point, trailing, limited-time, trial in bag, then ascending id. Example: two active,
            // unblocked heroes where only item2 has a red point give 1 - 0 = 1, so item2 sorts
            // first.
            heroes.Sort((TBL.X_Hero.Data.Values item1, TBL.X_Hero.Data.Values item2)=>{
                int shouldShow1 = dp.IsHeroActive((uint)item1.id) ? 1 : 0;
                int shouldShow2 = dp.IsHeroActive((uint)item2.id) ? 1 : 0;


                int shouldUnBlock1 = SimpleSingleton<GlobalFunction>.Instance.IsUnBlocked(GlobalMode.HERO, item1.id) ? 1 : 0;
                int shouldUnBlock2 = SimpleSingleton<GlobalFunction>.Instance.IsUnBlocked(GlobalMode.HERO, item2.id) ? 1 : 0;


                int  ShouldRedPoint1 = dp.IsHeroRedPoint((uint)item1.id) ? 1 : 0;
                int  ShouldRedPoint2 = dp.IsHeroRedPoint((uint)item2.id) ? 1 : 0;


                int nt1 = dp.IsHeroTrailing(item1.id) ? 1 : 0;
                int nt2 = dp.IsHeroTrailing(item2.id) ? 1 : 0;

                int limited1 = dp.IsLimitedTimeHero((uint)item1.id) ? 1 : 0;
                int limited2 = dp.IsLimitedTimeHero((uint)item2.id) ? 1 : 0;

                // IsHeroTrialInBag returns an int; only whether it is above zero affects the
                // order.
                int trial1 = UIGlobalFunction.Instance.IsHeroTrialInBag(item1.id);
                int trial2 = UIGlobalFunction.Instance.IsHeroTrialInBag(item2.id);
                int trialInBag1 = trial1 > 0 ? 1 : 0;
                int trialInBag2 = trial2 > 0 ? 1 : 0;

                if (shouldShow1 != shouldShow2)
                {
                    return shouldShow2 - shouldShow1;
                }
                else if(shouldUnBlock1 != shouldUnBlock2)
                {
                    return shouldUnBlock2 - shouldUnBlock1;
                }
                else if (ShouldRedPoint1 != ShouldRedPoint2)
                {
                    return ShouldRedPoint2 - ShouldRedPoint1;
                }
                else if (nt2 != nt1)
                {
                    return nt2 - nt1;
                }
                else if (limited1 != limited2)
                {
                    return limited2 - limited1;
                }
                else if (trialInBag1 != trialInBag2)
                {
                    return trialInBag2 - trialInBag1 ;
                }
  
                // Last tiebreak: ascending id, so heroes equal on every flag keep a fixed order.
                return item1.id - item2.id;
            });

            return heroes;
        }

        /// <summary>
        /// Collects opened heroes with id at most 100000. In network mode each must also pass
        /// IsLimitedHeroActive; otherwise every opened one is kept. The sort below uses different
        /// keys from GetHeroList.
        /// </summary>
        public static List<TBL.X_Hero.Data.Values> GetHeroListCanUseInBattle()
        {
            List<TBL.X_Hero.Data.Values> rslt = new List<TBL.X_Hero.Data.Values>();
            int cnt = TBL.X_Hero.Data.list.Count;
            DataPlayerInfo dp = SimpleSingleton<DataManager>.Instance.PlayerInfo;
            for (int i = 0; i < cnt; ++i)
            {
                var show = TBL.X_Hero.Data.list[i];
                if (dp.IsHeroOpened((uint)show.id) && show.id <= 100000)
                {
                    if (VMConfig.NetworkMode)
                    {
                        bool heroActive = HeroUtils.IsLimitedHeroActive(show.id);
                        if (heroActive)
                        {
                            rslt.Add(show);
                        }
                    }
                    else
                    {
                        rslt.Add(show);
                    }

                }
            }
            rslt.Sort((TBL.X_Hero.Data.Values item1, TBL.X_Hero.Data.Values item2) => {

                int shouldUnBlock1 = SimpleSingleton<GlobalFunction>.Instance.IsUnBlocked(GlobalMode.HERO, item1.id) ? (dp.IsHeroGet((uint)item1.id) ? 2 : 0) : 1;
                int shouldUnBlock2 = SimpleSingleton<GlobalFunction>.Instance.IsUnBlocked(GlobalMode.HERO, item2.id) ? (dp.IsHeroGet((uint)item2.id) ? 2 : 0) : 1;


                int ShouldRedPoint1 = dp.IsHeroRedPoint((uint)item1.id) ? 1 : 0;
                int ShouldRedPoint2 = dp.IsHeroRedPoint((uint)item2.id) ? 1 : 0;

                int nt1 = dp.IsHeroTrailing(item1.id) ? 1 : 0;
                int nt2 = dp.IsHeroTrailing(item2.id) ? 1 : 0;

                int limited1 = dp.IsLimitedTimeHero((uint)item1.id) ? 1 : 0;
                int limited2 = dp.IsLimitedTimeHero((uint)item2.id) ? 1 : 0;

                int trial1 = UIGlobalFunction.Instance.IsHeroTrialInBag(item1.id);
                int trial2 = UIGlobalFunction.Instance.IsHeroTrialInBag(item2.id);
                int trialInBag1 = trial1 > 0 ? 1 : 0;
                int trialInBag2 = trial2 > 0 ? 1 : 0;

                // The secondary keys apply only when both heroes share rank 0 or rank 1. Two
                // rank-2 heroes skip straight to id order. The red point values are computed but
                // never compared.
                if (shouldUnBlock1 == shouldUnBlock2 && (shouldUnBlock1 == 1 || shouldUnBlock1 == 0))
                {
                    // When neither hero is trailing: if neither has a trial in bag, a limited-time
                    // hero goes first; otherwise the one with a trial in bag goes first. If both
                    // have trials, the comparison falls through to id.
                    if (nt1 == nt2 && nt1 == 0)
                    {
                        if (trialInBag1 == trialInBag2 && trialInBag1 == 0 && limited1 != limited2)
                        {
                            return limited2 - limited1;
                        }
                        if (trialInBag1 != trialInBag2)
                        {
                            return trialInBag2 - trialInBag1;
                        }
                    }

                    // This branch is also reached when the trailing flags differ; the trailing
                    // hero sorts first.
                    if (nt1 != nt2)
                    {
                        return nt2 - nt1;
                    }
                }

                if (shouldUnBlock1 != shouldUnBlock2)
                {
                    return shouldUnBlock2 - shouldUnBlock1;
                }
         

 
                return item1.id - item2.id;
            });

            return rslt;
        }
        //限时免费能否使用
        public static Boolean IsLimitedHeroActive(int heroId)
        {
            // Non-positive ids are never usable. Otherwise the hero is usable unless it is a
            // limited-time hero the player does not own. In that case a constant chosen by whether
            // the current mode is a rank mode decides, and any value above 0 allows use.
            if (heroId <= 0)
            {
                return false;
            }

            Boolean heroActive = true;
            uint id = (uint)heroId;
            Boolean isGeted = SimpleSingleton<DataManager>.Instance.PlayerInfo.IsHeroGet(id);
            Boolean isLimitedTimeHero = SimpleSingleton<DataManager>.Instance.PlayerInfo.IsLimitedTimeHero(id);
            if (isLimitedTimeHero && !isGeted)
            {
                uint modeId = SimpleSingleton<DataManager>.Instance.GlobalData.GameMode;
                bool isRankMode = SimpleSingleton<GlobalFunction>.Instance.IsInRankMode(modeId);
                if (isRankMode == true)
                {
                    heroActive = E_ConstantValue.GetIntValue((int)E_ConstantValue.Value.LIMITED_TIME_HERO_RANK) > 0 ? true : false;
                }
                else
                {
                    heroActive = E_ConstantValue.GetIntValue((int)E_ConstantValue.Value.LIMITED_TIME_HERO_MATCH) > 0 ? true : false;
                }
            }

            return heroActive;
        }

        // 试用能否使用
        private static Boolean IsTrialHeroActive(int heroId)
        {
            // Same pattern for trial heroes: an unowned trial hero is unusable in rank modes and
            // usable in other modes. Owned or non-trial heroes with a positive id are always
            // usable.
            if (heroId <= 0)
            {
                return false;
            }

            Boolean heroActive = true;
            uint id = (uint)heroId;
            Boolean isGeted = SimpleSingleton<DataManager>.Instance.PlayerInfo.IsHeroGet(id);
            Boolean Istrial = SimpleSingleton<DataManager>.Instance.PlayerInfo.IsTrialHero(id);
            if (Istrial && !isGeted)
            {
                bool isRankMode = SimpleSingleton<GlobalFunction>.Instance.IsInRankMode(SimpleSingleton<DataManager>.Instance.GlobalData.GameMode);
                if (isRankMode == true)
                {
                    heroActive = false;
                }
            }

            return heroActive;
        }


        /// <summary>
        /// Scans the whole table without stopping early, so if several rows match, the last one is
        /// returned. It returns null when the id is not found or is above 100000.
        /// </summary>
        public static TBL.X_Hero.Data.Values GetHeroInfoById(int Id)
        {
            int cnt = TBL.X_Hero.Data.list.Count;
            TBL.X_Hero.Data.Values heroCfg = null;
            for (int i = 0; i < cnt; ++i)
            {
                if (TBL.X_Hero.Data.list[i].id == Id && TBL.X_Hero.Data.list[i].id <= 100000)
                {
                    heroCfg = TBL.X_Hero.Data.list[i];
                }
            }
            return heroCfg;
        }
    }
}
