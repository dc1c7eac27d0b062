/*
 * Keeps the activity tips sent by the server, picks those whose level and rank ranges include the
 * player, and caches one sprite per activity id. Callers assign the raw list through the
 * OperationTipsInfo setter, read the filtered list back from its getter, and ask
 * IsOperationTipActive whether tips should appear. HaveShowOperationTips, which callers set, turns
 * that answer off once the tips have been shown. Clear destroys the cached sprites and empties the
 * stores.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto;


namespace DRALEBEX
{
    /// <summary>
    /// 活动信息数据
    /// </summary>
    public class PanelOperationTipModel
    {
        //是否显示过活动信息提示
        public bool HaveShowOperationTips;

        //服务器给过来的原始数据
        private List<TipsInfo> mListOperationTipsInfo;

        //当前玩家需显示的活动信息
        private List<TipsInfo> mListOperationActive;

        //活动对应的icon
        private XDictionary<int, Sprite> mDicActivity2Sprite = new XDictionary<int, Sprite>();

        public List<TipsInfo> OperationTipsInfo
        {
            // The filtered list is built only on the first read. Later reads return that same
            // list, even after a new raw list is assigned.
            get
            {
                if (mListOperationActive == null)
                {
                    mListOperationActive = new List<TipsInfo>();
                    for (int i = 0; i < mListOperationTipsInfo.Count; i++)
                    {
                        // A tip that appears twice in the raw list is added once, and null entries
                        // are skipped.
                        TipsInfo tipsInfo = mListOperationTipsInfo[i];
                        //过滤活动信息数据
                        if (mListOperationActive.Contains(tipsInfo))
                            continue;

                        //如果玩家符合给出的等级以及id要求，则将符合的信息加入显示List
                        if (tipsInfo != null && IsActiveTip(tipsInfo))
                        {
                            mListOperationActive.Add(tipsInfo);
                        }
                    }
                }
                return mListOperationActive;
            }
            set
            {
                // Only the raw list is replaced here; filtering waits for the getter.
                mListOperationTipsInfo = value;
            }
        }

        /// <summary>
        /// 加载完活动对应的icon需要缓存下来
        /// </summary>
        public void AddSprite(int activityId, Sprite sprite)
        {
            if (mDicActivity2Sprite == null)
                return;

            // An existing id is overwritten, so the sprite loaded last for an id wins.
            if (!mDicActivity2Sprite.ContainsKey(activityId))
            {
                mDicActivity2Sprite.Add(activityId, sprite);
            } else
            {
                mDicActivity2Sprite[activityId] = sprite;
            }
        }

        /// <summary>
        /// 通过配置id（80000）获取贴图
        /// </summary>
        public Sprite GetSpriteByActivityId(int activityId)
        {
            if (mDicActivity2Sprite == null)
                return null;

            Sprite sprite = null;
            // An unknown id and a released dictionary both give null.
            if (mDicActivity2Sprite.ContainsKey(activityId))
            {
                sprite = mDicActivity2Sprite[activityId];
            }
            return sprite;
        }

        /// <summary>
        /// 当前是否有活动类型的信息可显示
        /// </summary>
        public bool IsOperationTipActive()
        {
            bool bActive = false;

            //如果活动信息配置表没有配置任何信息就直接返回false
            if (mListOperationTipsInfo == null)
                return bActive;

            // The mode must be open, otherwise no tip counts as active.
            var isOpen = UIGlobalFunction.Instance.IsModeOpened(30);
            if (!isOpen.isOpen)
                return bActive;

            for (int i = 0; i < mListOperationTipsInfo.Count; i++)
            {
                var info = mListOperationTipsInfo[i];
                if (info != null)
                {
                    bActive = IsActiveTip(info);
                    if (bActive == true)
                    {
                        // The first matching tip decides: the answer is true only while
                        // HaveShowOperationTips is still false. With no matching tip the answer is
                        // false.
                        return !HaveShowOperationTips;
                    }
                }
            }

            return false;
        }

        public bool IsActiveTip(TipsInfo tipInfo)
        {
            bool bActive = false;
            if (tipInfo != null)
            {
                var userLevel = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetPlayerCurLevel();
                var userRankLevel = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetPlayerCurRankLevel();
                // Both ranges are inclusive. Player level 10 passes with user_level_from 5 and
                // user_level_to 10, and the rank level must also fall within its own range.
                bActive = userLevel >= tipInfo.user_level_from && userLevel <= tipInfo.user_level_to &&
                          userRankLevel >= tipInfo.user_rank_from && userRankLevel <= tipInfo.user_rank_to;
            }

            return bActive;
        }

        /// <summary>
        /// 重置
        /// </summary>
        public void Clear()
        {
            if (mDicActivity2Sprite != null)
            {
                // The loop walks the sprites that AddSprite stored.
                var sprites = mDicActivity2Sprite.GetList();
                for(int i = 0; i < sprites.Count; i++)
                {
                    if(sprites[i].Value != null)
                    {
                        // Destroys each cached sprite object, then empties and releases the
                        // dictionary. If TryDispose leaves it null, AddSprite and
                        // GetSpriteByActivityId return early afterwards.
                        UnityEngine.Object.Destroy(sprites[i].Value);
                    }
                }
                mDicActivity2Sprite.Clear();
                mDicActivity2Sprite = mDicActivity2Sprite.TryDispose();
            }

            if(mListOperationTipsInfo != null)
            {
                mListOperationTipsInfo.Clear();
                // The filtered list is not touched here, so the getter keeps returning what it
                // built before.
                mListOperationTipsInfo = mListOperationTipsInfo.TryDispose();
            }
        }
    }
}
