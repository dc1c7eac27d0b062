/*
 * Keeps the client's view of the match: a FullStatusModel holding the latest decoded frame, the
 * live view entities keyed by id, buff controllers, and shortcuts to the player, car, boss and
 * castle entities. The DataReceiver is built on the same VMSwap that TryUpdateBuffer polls, so
 * incoming bytes reach CurFrameBuffer only when TryUpdateBuffer is called. GetDifferenceEntities
 * then compares that frame with the ids in mLastFrameIds to find which entities appeared and which
 * disappeared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    public sealed class GameViewData : IDisposable
    {
        private bool mDisposed;

        //当前帧缓存
        public FullStatusModel CurFrameBuffer;
        private VMSwap VMSwap;

        //实体字典    类型为View(易变)Entity的键值数据(不需要保证顺序)    
        public XDictionary<int, ViewEntity> mViewEntities;
        //使用先定容的碎片化列表
        public XFragmentList<ViewEntity> mViewEntitiesList;
        //buff列表
        public XDictionary<int, VBuffCtrl> mBuffList;

        //玩家情况
        public ViewEntity Player;
        public ViewEntity Car;
        public ViewEntity Boss;
        public List<ViewEntity> VecCastles;//三路据点数据列表

        //上一帧消息缓存
        private HashSet<int> mHashSet = new HashSet<int>();
        public XHashSet<int> mLastFrameIds = new XHashSet<int>();
        public ViewDataReceiver DataReceiver;

        /// <summary>
        /// The int is passed on to FullStatusModel, where it picks the scene data type.
        /// </summary>
        public GameViewData(int e)
        {
            CurFrameBuffer = new FullStatusModel(e);
            VMSwap = new VMSwap();
            mViewEntities = new XDictionary<int, ViewEntity>();
            mViewEntitiesList = new XFragmentList<ViewEntity>();
            mBuffList = new XDictionary<int, VBuffCtrl>();
            DataReceiver = new ViewDataReceiver(VMSwap);
        }

        /// <summary>
        /// The mDisposed flag makes any repeated call return at once, and each field is replaced by
        /// the result of its own TryDispose call.
        /// </summary>
        public void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;
            DataReceiver = DataReceiver.TryDispose();
            CurFrameBuffer = CurFrameBuffer.TryDispose();
            VMSwap = VMSwap.TryDispose();
            mViewEntities = mViewEntities.TryDispose();
            mViewEntitiesList = mViewEntitiesList.TryDispose();
            Player = Player.TryDispose();
            Boss = Boss.TryDispose();
            Car = Car.TryDispose();
            VecCastles = VecCastles.TryDispose();
            mBuffList = mBuffList.TryDispose();
            mHashSet = mHashSet.TryDispose();
            mLastFrameIds = mLastFrameIds.TryDispose();
        }

        /// <summary>
        /// Clear runs before Decode so the pooled nodes from the previous frame are released, and
        /// the stream is rewound to position 0 so decoding starts at its first byte.
        /// </summary>
        public void TryUpdateBuffer()
        {
            // 如果接收了新的数据, 就清理数据, 解码数据流
            if (VMSwap.GetNewStream())
            {
                CurFrameBuffer.Clear();

                StreamTool StreamBuffer = VMSwap.GetVStream();
                StreamBuffer.Position = 0;
                CurFrameBuffer.Decode(StreamBuffer.In);
            }
        }

        // 查找当前帧缓存的状态信息中, 那些移除视图对象, 哪些新增视图对象
        public void GetDifferenceEntities(List<ViewEntityModel> addList, List<ViewEntity> removeList)
        {
            // Both output lists are emptied and then refilled; for example, last ids {1, 2, 3} and
            // current uids {2, 3, 4} put the model with uid 4 in addList and the entity for id 1
            // in removeList, which is skipped if the lookup yields null. mHashSet is a reused
            // scratch set that is rebuilt for each direction, and mLastFrameIds is only read here.
            addList.Clear();
            removeList.Clear();

            // 构建比较词典
            List<ViewEntityModel> curCacheEntities = CurFrameBuffer.mVecView;
            XList<int> lastCacheEntities = mLastFrameIds.GetList();

            mHashSet.Clear();
            for(int i=0, len = lastCacheEntities.Count; i != len; ++i)
            {
                mHashSet.Add(lastCacheEntities[i]);
            }

            for (int i = 0, len = curCacheEntities.Count; i != len; ++i)
            {
                ViewEntityModel e = curCacheEntities[i];
                if (!mHashSet.Contains(e.Uid))
                {
                    addList.Add(e);
                }
            }

            // In the second pass the set holds the current uids, so any last-frame id missing from
            // it belongs to a removed entity.
            mHashSet.Clear();
            for(int i = 0, len = curCacheEntities.Count; i != len; ++i)
            {
                mHashSet.Add(curCacheEntities[i].Uid);
            }

            for (int i = 0, len = lastCacheEntities.Count; i != len; ++i)
            {
                int id = lastCacheEntities[i];
                int hashid = id;
                if (!mHashSet.Contains(hashid))
                {
                    ViewEntity e = mViewEntities[id];
                    if (e == null) continue;
                    removeList.Add(e);
                }
            }
        }


        /// <summary>
        /// Returns null for an id that is not in the dictionary instead of using the indexer
        /// directly.
        /// </summary>
        public ViewEntity GetViewEntity(int id)
        {
            if (mViewEntities.ContainsKey(id))
            {
                return mViewEntities[id];
            }
            return null;
        }


        //玩家情况
        public void SetPlayer(ViewEntity entity)
        {
            Player = entity;
        }

        public void SetCar(ViewEntity entity)
        {
            Car = entity;
        }

        public void SetBoss(ViewEntity boss)
        {
            Boss = boss;
        }

        /// <summary>
        /// Stores the caller's list reference itself, so any later change the caller makes to that
        /// list shows up here as well.
        /// </summary>
        public void SetVecCastles(List<ViewEntity> val)
        {
            VecCastles = val;
        }

    }
}
