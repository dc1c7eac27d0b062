/*
 * Spreads icon sprite assignment across frames. Each Add method hides the target Image, fills a
 * pooled ImageRecord and queues it, and the first add while idle registers OnUpdates with
 * GlobalLogic.gLateTimer. Each update dequeues up to FRAME_LOAD_COUNT records, reactivates each
 * image, sets its sprite from UIGlobalFunction according to the record type, and returns the
 * record to the pool. When the queue empties, OnUpdates returns true and clears mIsUpdating, so
 * the next add calls Init again. Dispose removes the handler and disposes the queue, once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DRALEBEX
{
    public class IconLoader : IDisposable
    {
        //每帧加载数量
        private const int FRAME_LOAD_COUNT = 3;

        /// <summary>
        /// Pending requests in FIFO order; each record belongs to the queue until OnUpdates
        /// releases it back to the pool.
        /// </summary>
        private Queue<ImageRecord> mRecordList = new Queue<ImageRecord>();
        /// <summary>
        /// True from the Init on the first add until the update that drains the queue; it stops the
        /// handler from being added twice while work is pending.
        /// </summary>
        private bool mIsUpdating = false;
        private bool mIsDisposed = false;

        public IconLoader()
        {

        }

        public virtual void Dispose()
        {
            if (mIsDisposed)
                return;

            mIsDisposed = true;
            //GC
            GlobalLogic.gLateTimer.RemoveUpdateHandler(OnUpdates);
            mRecordList = mRecordList.TryDispose();
        }

        private void Init()
        {
            GlobalLogic.gLateTimer.AddUpdateHandler(OnUpdates);
        }

        /// <summary>
        /// 加载道具Icon
        /// </summary>
        /// <param name="img"></param>
        /// <param name="itemId"></param>
        /// <param name="imgColor"></param>
        public void AddLoadIcon(Image img, int itemId, Color imgColor = default(Color))
        {
            // Init runs only when no update is pending; further adds during that time just
            // enqueue.
            if (!mIsUpdating)
            {
                mIsUpdating = true;
                Init();
            }

            // The image stays inactive until OnUpdates reaches its record, so the previous sprite
            // is not visible while the new one waits.
            img.gameObject.SetActive2(false);
            // default(Color) is all-zero, so it cannot be asked for explicitly; it is turned into
            // white. Only ITEM records use this color when applied.
            imgColor = (imgColor == default(Color)) ? Color.white : imgColor;
            var record = ImageRecord.Get();
            record.type = ImageRecord.ImageType.ITEM;
            record.icon = img;
            record.itemId = itemId;
            record.iconColor = imgColor;
            mRecordList.Enqueue(record);
        }

        /// <summary>
        /// 加载英雄头像
        /// </summary>
        /// <param name="img"></param>
        /// <param name="heroId"></param>
        /// <param name="skinId"></param>
        /// <param name="imgColor"></param>
        public void AddLoadHeroHeroIcon(Image img, int heroId, int skinId = 0, Color imgColor = default(Color))
        {
            if (!mIsUpdating)
            {
                mIsUpdating = true;
                Init();
            }

            img.gameObject.SetActive2(false);
            imgColor = (imgColor == default(Color)) ? Color.white : imgColor;
            var record = ImageRecord.Get();
            record.type = ImageRecord.ImageType.HERO_ICON;
            record.icon = img;
            record.heroId = heroId;
            record.skinId = skinId;
            record.iconColor = imgColor;
            mRecordList.Enqueue(record);
        }

        /// <summary>
        /// 加载装备阶tag
        /// </summary>
        /// <param name="img"></param>
        /// <param name="qualityId"></param>
        public void AddLoadQuality(Image img, int qualityId)
        {
            if (!mIsUpdating)
            {
                mIsUpdating = true;
                Init();
            }

            img.gameObject.SetActive2(false);
            // No color is stored for quality records, and OnUpdates sets no color for this type,
            // so the image keeps its current color.
            var record = ImageRecord.Get();
            record.type = ImageRecord.ImageType.QUALITY;
            record.icon = img;
            record.qualityId = qualityId;
            mRecordList.Enqueue(record);
        }

        public void AddLoadSkin(Image img, int heroId, int skinId, int skinIndex = 0)
        {
            if (!mIsUpdating)
            {
                mIsUpdating = true;
                Init();
            }

            img.gameObject.SetActive2(false);
            var record = ImageRecord.Get();
            record.type = ImageRecord.ImageType.SKIN;
            record.icon = img;
            record.heroId = heroId;
            record.skinId = skinId;
            record.skinIndex = skinIndex;
            mRecordList.Enqueue(record);
        }

        /// <summary>
        /// Handles at most FRAME_LOAD_COUNT records per call. For example, 7 queued records take
        /// three calls: 3, then 3, then 1, and the third call returns true.
        /// </summary>
        private bool OnUpdates(float t)
        {
            //每帧加载几个
            int frameCount = 0;
            while (mRecordList.Count > 0)
            {
                ++frameCount;

                var record = mRecordList.Dequeue();
                var img = record.icon;
                // An Image destroyed while queued fails the Unity null check and is skipped, but
                // its record is still released below.
                if (img != null && img.gameObject != null)
                {
                    img.gameObject.SetActive2(true);
                    switch (record.type)
                    {
                        //item icon
                        case ImageRecord.ImageType.ITEM:
                            {
                                img.sprite = UIGlobalFunction.Instance.GetIconByItemId(record.itemId);
                                img.color = record.iconColor;
                            } break;
                        //quality
                        case ImageRecord.ImageType.QUALITY:
                            {
                                img.sprite = UIGlobalFunction.Instance.GetSpriteByItemQuality(record.qualityId);
                            } break;
                        //skin icon
                        case ImageRecord.ImageType.SKIN:
                            {
                                img.sprite = UIGlobalFunction.Instance.GetHeroSpriteById(record.heroId, record.skinId, record.skinIndex);
                            } break;
                        // Hero head icons pass the hero id as uint together with the skin id; skin
                        // records instead also pass skinIndex to GetHeroSpriteById.
                        case ImageRecord.ImageType.HERO_ICON:
                            {//hero head icon
                                img.sprite = UIGlobalFunction.Instance.GetHeroHeadIconByID((uint)record.heroId, record.skinId);
                            } break;
                    }
                }

                // Release resets the record's fields before pooling, so the record must not be
                // used after this line.
                ImageRecord.Release(record);

                //每帧数量控制
                if (frameCount >= FRAME_LOAD_COUNT)
                    break;
            }

            // Returns false while records remain. Once the queue is empty it clears mIsUpdating,
            // so a later add calls Init again.
            if (mRecordList.Count == 0)
            {
                mIsUpdating = false;
                return true;
            }

            return false;
        }
    }//clas

    /// <summary>
    /// A pooled request naming which sprite to put on which Image; fields that do not apply to its
    /// type stay at their reset values.
    /// </summary>
    class ImageRecord : IDisposable
    {
        /// <summary>
        /// One static pool shared by every IconLoader instance.
        /// </summary>
        private static XPool<ImageRecord> sPool = new XPool<ImageRecord>();

        public UnityEngine.UI.Image icon;
        public ImageType type;
        public int itemId;
        public int qualityId;
        public int heroId;
        public int skinId;
        public int skinIndex;

        /// <summary>
        /// Release does not reset this field, so a reused record may carry an older color. Both add
        /// methods that use it assign it, so the value is never stale when applied.
        /// </summary>
        public Color iconColor = Color.white;
        public string itemName = string.Empty;

        public enum ImageType
        { 
            ITEM,
            QUALITY,
            SKIN,
            HERO_ICON,
        }

        //代表是否己经释放过
        private bool mIsDisposed = false;

        /// <summary>
        /// Guarded by mIsDisposed so icon.TryDispose runs at most once per instance; Release does
        /// not reset the flag.
        /// </summary>
        public void Dispose()
        {
            if (mIsDisposed)
                return;

            mIsDisposed = true;
            icon.TryDispose();
        }

        /// <summary>
        /// 获取record实例
        /// </summary>
        /// <returns></returns>
        public static ImageRecord Get()
        {
            return sPool.Get();
        }

        /// <summary>
        /// 释放record
        /// </summary>
        /// <param name="record"></param>
        public static void Release(ImageRecord record)
        {
            //清空状态
            record.icon = null;
            record.type = ImageType.ITEM;
            record.itemName = string.Empty;
            record.itemId = 0;
            record.qualityId = 0;
            record.heroId = 0;
            record.skinId = 0;
            record.skinIndex = 0;
            sPool.Put(record);
        }
    }//class

}//ns
