/*
 * Builds two-level indexes: period mall items by group_id and then by sequence, and quota reset
 * rows by mall_id and then by reset_times, plus a flat list of reset rows per mall_id. Each getter
 * rebuilds the index it needs from the table when that index is null or empty, and then looks the
 * row up. GetMallItmeById and GetGroupNum share InitItemList, and GetRefreshItmeById and
 * GetRefreshTimesByID share InitRefreshList.
 */
using UnityEngine;
using System.Collections.Generic;
using TBL.X_PeriodMallItem;
using TBL;
using TBL.X_MallQuotaReset;
using X_MallQuotaReset = TBL.X_MallQuotaReset;
using X_PeriodMallItem = TBL.X_PeriodMallItem;

namespace DRALEBEX
{
    public class X_PeriodMallItemConfig
    {
        static private XDictionary<int, XDictionary<int, TBL.X_PeriodMallItem.Data.Values>> mItemDic = new XDictionary<int, XDictionary<int, X_PeriodMallItem.Data.Values>>();
        static private XDictionary<int, List<TBL.X_MallQuotaReset.Data.Values>> mRefreshItemIdList = new XDictionary<int, List<TBL.X_MallQuotaReset.Data.Values>>();
        static private XDictionary<int, XDictionary<int, TBL.X_MallQuotaReset.Data.Values>> mRefreshDic;
        private  static void InitItemList()
        {
            if (mItemDic == null)
            {
                mItemDic = new XDictionary<int, XDictionary<int, X_PeriodMallItem.Data.Values>>();
            }
            // Each call rebuilds the index from the table from scratch.
            mItemDic.Clear();
            List<TBL.X_PeriodMallItem.Data.Values> list = TBL.X_PeriodMallItem.Data.list;
            int count = list.Count;
            for (int i = 0; i < count; i++)
            {
                var item = list[i];
                int group_id = item.group_id;
                if (!mItemDic.ContainsKey(group_id))
                {
                    
                    mItemDic[group_id] = new XDictionary<int,TBL.X_PeriodMallItem.Data.Values>();
                }
                   // Within a group, items are keyed by sequence, so the index argument of
                   // GetMallItmeById is a sequence value and not a list position.
                   mItemDic[group_id].Add(item.sequence, item);

            }

        }
        private static void InitRefreshList()
        {
            if (mRefreshDic == null)
            {
                mRefreshDic = new XDictionary<int, XDictionary<int, X_MallQuotaReset.Data.Values>>();
                mRefreshItemIdList = new XDictionary<int, List<TBL.X_MallQuotaReset.Data.Values>>();
            }
            // Both refresh indexes are cleared and filled together, so they always describe the
            // same rows.
            mRefreshDic.Clear();
            mRefreshItemIdList.Clear();
            List<TBL.X_MallQuotaReset.Data.Values> list = TBL.X_MallQuotaReset.Data.list;
            int count = list.Count;
            for (int i = 0; i < count; i++)
            {
                var item = list[i];
                int mall_id = item.mall_id;
                if (!mRefreshDic.ContainsKey(mall_id))
                {
                    mRefreshDic[mall_id] = new XDictionary<int,TBL.X_MallQuotaReset.Data.Values>();
                }
                // Keyed by reset_times, so the index argument of GetRefreshItmeById is a reset
                // count.
                mRefreshDic[mall_id].Add(item.reset_times, item);
                if (!mRefreshItemIdList.ContainsKey(mall_id))
                {
                    mRefreshItemIdList[mall_id] = new List<TBL.X_MallQuotaReset.Data.Values>();
                }
                mRefreshItemIdList[mall_id].Add(item);

            }

        }
        public static X_MallQuotaReset.Data.Values GetRefreshItmeById(int groupId,int index)
        {
            // If the table has no rows the index stays empty, so the rebuild runs again on every
            // call.
            if (mRefreshDic == null || mRefreshDic.Count <= 0)
            {
                InitRefreshList();
            }
            if (mRefreshDic[groupId] != null && mRefreshDic[groupId][index] != null)
            {  
                   
                return mRefreshDic[groupId][index];
            }
            return null;
        }
        public static X_PeriodMallItem.Data.Values GetMallItmeById(int groupId,int index)
        {
            if (mItemDic == null || mItemDic.Count <= 0)
            {
                InitItemList();
            }
            if (mItemDic[groupId] != null && mItemDic[groupId][index] != null)
            {
                return mItemDic[groupId][index];
            }
            return null;
        }
        public static int GetGroupNum(int groupID)
        {
            if (mItemDic == null || mItemDic.Count <= 0)
            {
                InitItemList();
            }
            if (mItemDic[groupID] != null)
            {
                return mItemDic[groupID].Count;
            }
            // -1 is returned when the group lookup gives null.
            return -1;
        }
        public static int GetRefreshTimesByID(int id)
        {
            // This checks mRefreshItemIdList and not mRefreshDic, but both are filled by the same
            // rebuild.
            if (mRefreshItemIdList == null||mRefreshItemIdList.Count <= 0)
            {
                InitRefreshList();
            }
            List<TBL.X_MallQuotaReset.Data.Values> list = mRefreshItemIdList[id];
            if (list != null)
            {
                // Counts the reset rows for this mall id; for example, three rows with mall_id 7
                // give 3.
                return list.Count;
            }
            return 0;
        }
    }
}
