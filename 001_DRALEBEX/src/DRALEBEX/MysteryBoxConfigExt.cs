/*
 * Indexes x_mysterybox_conf rows by first item id, by group id and by box id. InitMysterBoxData
 * stores the row list and rebuilds the indexes from it. The lookups return the first row for an
 * item id, the whole list for a group, or the row for a box id, and return null for an unknown
 * key.
 */
using System.Collections.Generic;
using dataconfig;
using UnityEngine;
namespace DRALEBEX
{
    public class MysteryBoxConfigExt
    {
        static private List<x_mysterybox_conf> mInitMysteryBoxList = new List<x_mysterybox_conf>();

        /// <summary>
        /// 道具ID对应的神秘商店数据配置
        /// </summary>
        private static XDictionary<int, List<x_mysterybox_conf>> mItemIdMysteryBoxDic;

        private static XDictionary<int, List<x_mysterybox_conf>> mGroupIdMysteryBoxDic;
        private static XDictionary<int, x_mysterybox_conf> mBoxIdConfigDic;
        public static void InitMysterBoxData(List<x_mysterybox_conf> list)
        {
            mInitMysteryBoxList = list;
            InitMysteryBxoList();

        }
        private static void InitMysteryBxoList()
        {
            // A null or empty list leaves the earlier indexes as they were.
            if (mInitMysteryBoxList != null && mInitMysteryBoxList.Count > 0)
            {
                // The three dictionaries are created together on the first non-empty call.
                if (mItemIdMysteryBoxDic == null)
                {
                    mItemIdMysteryBoxDic = new XDictionary<int, List<x_mysterybox_conf>>();
                    mGroupIdMysteryBoxDic = new XDictionary<int, List<x_mysterybox_conf>>();
                    mBoxIdConfigDic = new XDictionary<int, x_mysterybox_conf>();
                }
                mItemIdMysteryBoxDic.Clear();
                mGroupIdMysteryBoxDic.Clear();
                int len = mInitMysteryBoxList.Count;
                for (int i = 0; i < len;i++)
                {
                    x_mysterybox_conf item = mInitMysteryBoxList[i];
                    // Only item_id1 is indexed, so a row is found by item id through its first
                    // item alone.
                    int itemId = item.item_id1;
                    if (!mItemIdMysteryBoxDic.ContainsKey(itemId))
                    {
                        mItemIdMysteryBoxDic[itemId] = new List<x_mysterybox_conf>();
                    }
                    mItemIdMysteryBoxDic[itemId].Add(item);
                    int groupId = item.group_id;
                    if (!mGroupIdMysteryBoxDic.ContainsKey(groupId))
                    {
                        mGroupIdMysteryBoxDic[groupId] = new List<x_mysterybox_conf>();
                    }
                    mGroupIdMysteryBoxDic[groupId].Add(item);
                    int id = item.id;
                    if (mBoxIdConfigDic.ContainsKey(id))
                    {
                        mBoxIdConfigDic[id] = item;
                    }
                    mBoxIdConfigDic.Add(id, item);
                }
            }
        }
    
        public static x_mysterybox_conf GetMysteryBoxDataByItemId(int itemId)
        {
            if (mItemIdMysteryBoxDic != null && mItemIdMysteryBoxDic.ContainsKey(itemId))
            {
                // Returns the first row in table order for this item id; other rows with the same
                // item are reachable through their group.
                return mItemIdMysteryBoxDic[itemId][0];
            }
            return null;
        }

        public static List<x_mysterybox_conf> GetMysterBoxByGroupId(int groupId)
        {
            if (mGroupIdMysteryBoxDic != null && mGroupIdMysteryBoxDic.ContainsKey(groupId))
            {
                return mGroupIdMysteryBoxDic[groupId];
            }
            return null;
        }
        public static x_mysterybox_conf GetMysterBoxData(int id)
        {
            // mBoxIdConfigDic is created only by a non-empty InitMysterBoxData call, so that call
            // must come before this lookup.
            if (mBoxIdConfigDic.ContainsKey(id))
            {
                return mBoxIdConfigDic[id];
            }
            return null;
        }
    }
}
