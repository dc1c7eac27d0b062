/*
 * Per-tick scheduler for logic updates and fixed-step timeouts. SetTimeout takes a pooled
 * TimeoutInfo with a fresh ID and stages it in mAddTimeouts. Each OnUpdate first merges staged
 * adds into mMap, then drops queued removals, then advances every live timeout by GameConfig.FTime
 * and fires the ones that reach their total. It then applies pending Add/Remove edits to mList
 * through mEdit and calls OnUpdate on each item. It flushes edits again afterwards, so items added
 * during that pass are in the list next tick.
 */
using UnityEngine;
using System.Collections.Generic;
using DRALEBEX;

namespace DRALEBEX
{
    public class KernalDriverTimer : IUpdateItemLogic, ITimerContext
    {
        List<IUpdateItemLogic> mList = new List<IUpdateItemLogic>();
        XListOperation<IUpdateItemLogic> mEdit = new XListOperation<IUpdateItemLogic>();

        List<int> mRemovedTimeouts = new List<int>();
        List<TimeoutInfo>  mAddTimeouts = new List<TimeoutInfo>();

        XDictionary<int, TimeoutInfo> mMap = new XDictionary<int, TimeoutInfo>();

        /// <summary>
        /// IDs start at 1 and grow by one on every Get, pooled objects included, so a recycled
        /// TimeoutInfo gets a new ID.
        /// </summary>
        int mOrder = 1;

        public class TimeoutInfo : ITimeoutInfo
        {
            public int ID;

            public void SetID(int id)
            {
                ID = id;
            }

            public object mContext;
            public LFixed mElapsedTime;

            public LFixed mTotalTime;

            public System.Action<ITimerContext> mCallback;

            public TimeoutInfo()
            { }



            object ITimeoutInfo.Context { get { return mContext; } }

            public void Reset()
            {
                mContext = null;
                mElapsedTime = LFixed.zero;
                mTotalTime = LFixed.zero;
                mCallback = null;
                ID = 0;
            }
        }


        List<TimeoutInfo> mPool = new List<TimeoutInfo>();


        ITimeoutInfo ITimerContext.GetTimerInfo(int id)
        {
            TimeoutInfo item = null;
            if (mMap.TryGetValue(id, out item))
            {
                return item;
            }
            return null;
        }

        public KernalDriverTimer()
        { }

        public void Add(IUpdateItemLogic it)
        {
            mEdit.Add(it);
        }


        public void Remove(IUpdateItemLogic it)
        {
            mEdit.Remove(it);
        }


        bool IUpdateItemLogic.OnUpdate()
        {
            if (mAddTimeouts.Count > 0)
            {
                //add and remove will not happen at same time. 
                for (int i = 0, c = mAddTimeouts.Count; i < c; ++i)
                {
                    var ti = mAddTimeouts[i];
                    mMap.Add(ti.ID, ti);
                }
                mAddTimeouts.Clear();
            }

            // Adds were merged just above, so a timeout cancelled in the same tick it was set is
            // found in mMap here and pooled before it counts any time.
            if (mRemovedTimeouts.Count > 0)
            {
                for (int i = 0, c = mRemovedTimeouts.Count; i < c; ++i)
                {
                    var id = mRemovedTimeouts[i];
                    TimeoutInfo item = null;
                    if (mMap.TryGetValue(id, out item))
                    {
                        // RemoveTimeout already pooled the object and nulled its slot, so a null
                        // here keeps it from being returned to the pool twice.
                        if (item != null)
                        {
                            Put(item);
                        }

                        mMap.Remove(id);
                    }
                }
                mRemovedTimeouts.Clear();
            }

            var list = mMap.GetList();

            //此处将会出现一些null,原因是,寄存在这里的超时逻辑,可能已经取消或者完成
            //但是由于超时逻辑中保存的target已经是undefined了，所以没法取到这些对应的数值
            //所以之后这些位置的槽就会变成null并且在最后执行。
            for (int i = 0, c = list.Count; i < c; ++i)
            {
                var pair = list[i];
                var ti = pair.Value;
                if (ti == null)
                    continue;


                // Time advances by a fixed step, not wall time. E.g. with a step of 0.1 and a
                // total of 0.25 the callback fires on the third tick (0.3 ≥ 0.25), and a total of
                // zero fires on the first tick after the add is merged.
                ti.mElapsedTime +=  GameConfig.FTime;
                if (ti.mElapsedTime >= ti.mTotalTime)
                {
                    var id = ti.ID;
                    if (ti.mCallback != null)
                    {
                        ti.mCallback(this);
                    }
                    // The slot is nulled and the object pooled now, while the key leaves mMap on
                    // the next OnUpdate.
                    RemoveTimeout(id);
                }
            }

            if (mEdit.Dirty)
            {
                mEdit.Flush(mList);
            }

            for (int i = 0, c = mList.Count; i < c; ++i)
            {
                mList[i].OnUpdate();
            }

            //放在这里，不会每次refresh，但是在循环后执行，会有定时器内再次添加update逻辑的情况
            if (mEdit.Dirty)
            {
                mEdit.Flush(mList);
            }

            return false;
        }


        /// <summary>
        /// The timeout starts counting only once the next OnUpdate merges mAddTimeouts, so one set
        /// during a tick is first advanced on the following tick.
        /// </summary>
        public int SetTimeout<T>(System.Action<ITimerContext> fn, LFixed t, T data) where T : class
        {
            var ti = Get();
            ti.mCallback = fn;
            ti.mContext = data;
            ti.mElapsedTime = LFixed.zero;
            ti.mTotalTime = t;
            mAddTimeouts.Add(ti);
            return ti.ID;
        }

        public int SetTimeout(System.Action<ITimerContext> fn, LFixed t)
        {
            var ti = Get();
            ti.mCallback = fn;
            ti.mContext = null;
            ti.mElapsedTime = LFixed.zero;
            ti.mTotalTime = t;
            mAddTimeouts.Add(ti);
            return ti.ID;
        }

        /// <summary>
        /// An id not yet in mMap, or already removed, is only queued; nothing is pooled unless a
        /// live entry is found.
        /// </summary>
        public void RemoveTimeout(int id)
        {
            mRemovedTimeouts.Add(id);
            //先在这里提前标记它为removed，过后清理。
            TimeoutInfo item = null;
            if (mMap.TryGetValue(id, out item))
            {
                if (item != null)
                {
                    Put(item);
                }
                mMap[id] = null;
            }

        }

        /// <summary>
        /// Reuses the most recently pooled object or allocates a new one, and always stamps a new
        /// ID.
        /// </summary>
        TimeoutInfo Get()
        {
            TimeoutInfo t = null;
            var lastIndex = mPool.Count;
            if (lastIndex == 0)
            {
                t = new TimeoutInfo();
            }
            else
            {
                t = mPool[lastIndex - 1];
                mPool.RemoveAt(lastIndex - 1);
            }
            t.SetID(mOrder);
            ++mOrder;
            return t;
        }

        void Put(TimeoutInfo ti)
        {
            ti.Reset();
            mPool.Add(ti);
        }
    }

}
