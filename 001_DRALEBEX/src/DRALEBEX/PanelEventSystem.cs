/*
 * Records every subscription a panel makes to notifiers, bridges, click handlers and timers, so
 * that a single Dispose can undo them all. Each Get method looks up the one record held for a
 * given source by a linear search with ==, and creates and stores one if there is none. Callers
 * then add handlers through that record, which registers them on the source and also remembers
 * them. Disposing a record unregisters what it remembers and nulls its lists, and
 * PanelEventSystem.Dispose does this for all five kinds of record at once.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine.EventSystems;
using UnityEngine;

namespace DRALEBEX
{
    public class PanelEventSystem : IDisposable
    {
        List<NRecord> mNR = new List<NRecord>();
        List<BZRecord> mBZ = new List<BZRecord>();
        List<UIRecord> mUI = new List<UIRecord>();
        List<TimerRecord> mTM = new List<TimerRecord>();
        List<FrameTimerRecord> mTMF = new List<FrameTimerRecord>();

        /// <summary>
        /// Handlers registered on one Notifier, kept as parallel lists in which mCmdName[i] pairs
        /// with mHandlers[i].
        /// </summary>
        public class NRecord : IDisposable
        {
            internal List<string> mCmdName = new List<string>();
            internal List<Notifier.Eventhandler> mHandlers = new List<Notifier.Eventhandler>();
            internal Notifier mNotifier = null;
            bool mDisposed;
            /// <summary>
            /// At most one handler is kept per command name: a later Add with the same cmd is
            /// ignored even if fn differs, and it is not registered on the notifier. mNotifier is
            /// used without a check, so the record must come from GetNotifier.
            /// </summary>
            public void Add(string cmd, Notifier.Eventhandler fn)
            {
                var has = false;
                for (int i = 0, max = mCmdName.Count; i < max; i++)
                {
                    if (mCmdName[i] == cmd)
                    {
                        has = true;
                        break;
                    }
                }

                if (!has)
                {
                    mCmdName.Add(cmd);
                    mHandlers.Add(fn);
                    mNotifier.Regist(cmd, fn);
                }
            }
            /// <summary>
            /// Matching is by cmd only; the fn argument is not read, and the stored handler is the
            /// one removed from the notifier. Since Add allows one entry per name, the backward
            /// search finds that single entry.
            /// </summary>
            public void Remove(string cmd, Notifier.Eventhandler fn)
            {
                var index = -1;
                for (var i = mCmdName.Count - 1; i >= 0; i--)
                {
                    if (mCmdName[i] == cmd)
                    {
                        index = i;
                        break;
                    }
                }
                if (index >= 0)
                {
                    mNotifier.Remove(mCmdName[index], mHandlers[index]);
                    mCmdName.RemoveAt(index);
                    mHandlers.RemoveAt(index);
                }
            }
            /// <summary>
            /// The mDisposed flag makes repeated calls do nothing. Afterwards the lists are null,
            /// so Add and Remove must not be called on a disposed record.
            /// </summary>
            public virtual void Dispose()
            {
                if (mDisposed) return;
                mDisposed = true;

                for (int i = 0, max = mCmdName.Count; i < max; i++)
                {
                    mNotifier.Remove(mCmdName[i], mHandlers[i]);
                }

                mCmdName = null;
                mHandlers = null;
                mNotifier = null;
            }

        }
        /// <summary>
        /// Repeated calls with the same notifier return the same record, so handlers added from
        /// different places all end up in one list.
        /// </summary>
        public NRecord GetNotifier(Notifier not)
        {
            for (int i = 0, max = mNR.Count; i < max; i++)
            {
                if (mNR[i].mNotifier == not)
                {
                    return mNR[i];
                }
            }

            var ret = new NRecord();
            ret.mNotifier = not;

            mNR.Add(ret);
            return ret;
        }

        /// <summary>
        /// Same scheme as NRecord, keyed by numeric command id on one IBridge; mCmd[i] pairs with
        /// mFN[i].
        /// </summary>
        public class BZRecord : IDisposable
        {
            internal List<uint> mCmd = new List<uint>();
            internal List<Action<IExtensible>> mFN = new List<Action<IExtensible>>();
            internal IBridge mBridge = null;
            bool mDisposed;
            /// <summary>
            /// One handler per command id; a second Add with an id already present is ignored
            /// entirely.
            /// </summary>
            public void Add(uint cmd, Action<IExtensible> fn)
            {
                var index = mCmd.IndexOf(cmd);
                if (index < 0)
                {
                    mFN.Add(fn);
                    mCmd.Add(cmd);
                    mBridge.Regist(cmd, fn);
                }
            }
            /// <summary>
            /// Unlike NRecord.Remove, this passes the caller's fn, not the stored one, to
            /// mBridge.Remove.
            /// </summary>
            public void Remove(uint cmd, Action<IExtensible> fn)
            {
                var index = mCmd.IndexOf(cmd);
                if (index >= 0)
                {
                    mFN.RemoveAt(index);
                    mCmd.RemoveAt(index);
                    mBridge.Remove(cmd, fn);
                }
            }

            public virtual void Dispose()
            {
                if (mDisposed) return;
                mDisposed = true;


                // Unregisters each stored id/handler pair before the lists are dropped.
                for (int i = 0, max = mCmd.Count; i < max; i++)
                {
                    var cmd = mCmd[i];
                    var fn = mFN[i];
                    mBridge.Remove(cmd, fn);
                }

                mBridge = null;
                mCmd = null;
                mFN = null;
            }
        }
        public BZRecord GetBridge(IBridge bridge)
        {
            for (int i = 0, max = mBZ.Count; i < max; i++)
            {
                if (mBZ[i].mBridge == bridge)
                {
                    return mBZ[i];
                }
            }
            var ret = new BZRecord();
            ret.mBridge = bridge;

            mBZ.Add(ret);
            return ret;
        }

        /// <summary>
        /// Tracks handlers on the three click events of one GameObject's UGUIClickHandler, with one
        /// list per event. Unlike the notifier and bridge records, several different handlers may
        /// be attached to each event; only adding the same delegate twice is ignored.
        /// </summary>
        public class UIRecord : IDisposable
        {
            internal GameObject mGO;
            internal UGUIClickHandler mUI;
            internal List<UGUIClickHandler.PointerEvetCallBackFunc> mPointerClick = new List<UGUIClickHandler.PointerEvetCallBackFunc>();
            internal List<UGUIClickHandler.PointerEvetCallBackFunc> mPointerBtnBackClick = new List<UGUIClickHandler.PointerEvetCallBackFunc>();
            internal List<UGUIClickHandler.PointerEvetCallBackFunc> mPointerPanelClick = new List<UGUIClickHandler.PointerEvetCallBackFunc>();

            bool mDisposed;

            /// <summary>
            /// Delegate == compares target and method, so the same method on the same instance
            /// counts as a duplicate.
            /// </summary>
            public void AddClick(UGUIClickHandler.PointerEvetCallBackFunc fn)
            {
                for (int i = 0, max = mPointerClick.Count; i < max; i++)
                {
                    if (mPointerClick[i] == fn)
                    {
                        return;
                    }
                }
                mPointerClick.Add(fn);
                mUI.onPointerClick += fn;
            }

            public void AddBtnBackClick(UGUIClickHandler.PointerEvetCallBackFunc fn)
            {
                for (int i = 0, max = mPointerBtnBackClick.Count; i < max; i++)
                {
                    if (mPointerBtnBackClick[i] == fn)
                    {
                        return;
                    }
                }
                mPointerBtnBackClick.Add(fn);
                mUI.onPointerBtnBackClick += fn;
            }

            public void AddPanelClick(UGUIClickHandler.PointerEvetCallBackFunc fn)
            {
                for (int i = 0, max = mPointerPanelClick.Count; i < max; i++)
                {
                    if (mPointerPanelClick[i] == fn)
                    {
                        return;
                    }
                }
                mPointerPanelClick.Add(fn);
                mUI.onPointerPanelClick += fn;
            }

            /// <summary>
            /// Removes only handlers this record added; a handler attached to onPointerClick
            /// directly is left alone.
            /// </summary>
            public void RemoveClick(UGUIClickHandler.PointerEvetCallBackFunc fn)
            {
                for (int i = 0, max = mPointerClick.Count; i < max; i++)
                {
                    if (mPointerClick[i] == fn)
                    {
                        mPointerClick.RemoveAt(i);
                        mUI.onPointerClick -= fn;
                        return;
                    }
                }
            }

            public void RemoveBtnBackClick(UGUIClickHandler.PointerEvetCallBackFunc fn)
            {
                for (int i = 0, max = mPointerBtnBackClick.Count; i < max; i++)
                {
                    if (mPointerBtnBackClick[i] == fn)
                    {
                        mPointerBtnBackClick.RemoveAt(i);
                        mUI.onPointerBtnBackClick -= fn;
                        return;
                    }
                }
            }


            public void RemovePanelClick(UGUIClickHandler.PointerEvetCallBackFunc fn)
            {
                for (int i = 0, max = mPointerPanelClick.Count; i < max; i++)
                {
                    if (mPointerPanelClick[i] == fn)
                    {
                        mPointerPanelClick.RemoveAt(i);
                        mUI.onPointerPanelClick -= fn;
                        return;
                    }
                }
            }

            /// <summary>
            /// Detaches every remembered handler from its event and nulls the handler reference and
            /// lists.
            /// </summary>
            public virtual void Dispose()
            {
                if (mDisposed) return;
                mDisposed = true;

                for (int i = 0, max = mPointerClick.Count; i < max; i++)
                {
                    mUI.onPointerClick -= mPointerClick[i];
                }
                for (int i = 0, max = mPointerBtnBackClick.Count; i < max; i++)
                {
                    mUI.onPointerBtnBackClick -= mPointerBtnBackClick[i];
                }
                for (int i = 0, max = mPointerPanelClick.Count; i < max; i++)
                {
                    mUI.onPointerPanelClick -= mPointerPanelClick[i];
                }

                mGO = null;
                mUI = null;
                mPointerClick = null;
                mPointerBtnBackClick = null;
                mPointerPanelClick = null;
            }
        }

        /// <summary>
        /// UGUIClickHandler.Get(go) is called only the first time a GameObject is seen; later
        /// lookups reuse the cached handler.
        /// </summary>
        public UIRecord Get(GameObject go)
        {
            for (int i = 0, max = mUI.Count; i < max; i++)
            {
                if (mUI[i].mGO == go)
                {
                    return mUI[i];
                }
            }

            var ret = new UIRecord();
            ret.mGO = go;
            ret.mUI = UGUIClickHandler.Get(go);

            mUI.Add(ret);
            return ret;
        }

        /// <summary>
        /// Per-tick callbacks and pending timeouts placed on one XTimer. mVTimeout holds only
        /// timeouts that have neither fired nor been removed, because each record takes itself out
        /// of it when it fires.
        /// </summary>
        public class TimerRecord : IDisposable
        {
            internal List<Func<float, bool>> mUpdateList = new List<Func<float, bool>>();
            public List<TimeoutRecord> mVTimeout = new List<TimeoutRecord>();
            internal XTimer mTimer;

            bool mDisposed;
            /// <summary>
            /// IndexOf uses delegate equality, so the same callback is added to the timer at most
            /// once.
            /// </summary>
            public void AddUpdate(Func<float, bool> fn)
            {
                if (mUpdateList.IndexOf(fn) < 0)
                {
                    mUpdateList.Add(fn);
                    mTimer.AddUpdateHandler(fn);
                }
            }

            public void RemoveUpdate(Func<float, bool> fn)
            {
                var index = mUpdateList.IndexOf(fn);
                if (index >= 0)
                {
                    mTimer.RemoveUpdateHandler(fn);
                    mUpdateList.RemoveAt(index);
                }
            }

            /// <summary>
            /// Wraps a caller's callback so that firing, cancelling and bookkeeping go through one
            /// object. mTI is non-null only while the timeout is still pending.
            /// </summary>
            public class TimeoutRecord
            {
                public TimeoutInfo mTI;
                public Action<TimeoutInfo> mFN;
                public TimerRecord mParent;

                /// <summary>
                /// The argument is ignored and the stored mTI is passed to the callback instead.
                /// Clearing mFN means a second call does not run the callback again. The record
                /// then removes itself from its parent's list, so RemoveTimeout and Dispose will
                /// not see it.
                /// </summary>
                public void OnTimeout(TimeoutInfo _void)
                {
                    if (mFN != null)
                    {
                        mFN(mTI);
                        mFN = null;
                    }

                    mTI = null;
                    if (mParent != null)
                    {
                        var t = mParent.mVTimeout;
                        for (int i = 0, max = t.Count; i < max; i++)
                        {
                            if (t[i] == this)
                            {
                                t.RemoveAt(i);
                                break;
                            }
                        }
                    }
                }

                /// <summary>
                /// Cancels only if mTI is still set, which means the timeout has not fired yet.
                /// </summary>
                internal void Dispose()
                {
                    if (mTI != null)
                    {
                        mTI.Cancel();
                        mTI = null;
                        mFN = null;
                    }
                    mParent = null;
                }
            }

            /// <summary>
            /// mParent and mFN are set before the timer is armed, so OnTimeout has them when it
            /// fires. The returned TimeoutInfo is the same object later passed to fn.
            /// </summary>
            public TimeoutInfo SetTimeout(Action<TimeoutInfo> fn, float delay)
            {
                var record = new TimeoutRecord();
                record.mParent = this;
                record.mFN = fn;
                record.mTI = mTimer.SetTimeout(record.OnTimeout, delay);
                mVTimeout.Add(record);
                return record.mTI;
            }

            /// <summary>
            /// Matches by callback and removes only the first pending record that uses it; a
            /// callback that has already fired is no longer in the list.
            /// </summary>
            public void RemoveTimeout(Action<TimeoutInfo> fn)
            {
                for (int i = 0, max = mVTimeout.Count; i < max; i++)
                {
                    var rc = mVTimeout[i];
                    if (rc.mFN == fn)
                    {
                        rc.Dispose();
                        mVTimeout.RemoveAt(i);
                        break;
                    }
                }
            }

            /// <summary>
            /// Removes every remembered update callback from the timer and cancels every timeout
            /// still pending.
            /// </summary>
            public virtual void Dispose()
            {
                if (mDisposed) return;
                mDisposed = true;


                for (int i = 0, max = mUpdateList.Count; i < max; i++)
                {
                    var fn = mUpdateList[i];
                    mTimer.RemoveUpdateHandler(fn);
                }

                for (int i = 0, max = mVTimeout.Count; i < max; i++)
                {
                    var rc = mVTimeout[i];
                    rc.Dispose();
                }

                mTimer = null;
                mUpdateList = null;
                mVTimeout = null;
            }
        }
        /// <summary>
        /// One record per XTimer, found by reference comparison, so all of a panel's timer work on
        /// that timer is undone together.
        /// </summary>
        public TimerRecord GetTimer(XTimer timer)
        {
            for (int i = 0, max = mTM.Count; i < max; i++)
            {
                if (mTM[i].mTimer == timer)
                {
                    return mTM[i];
                }
            }

            var ret = new TimerRecord();
            ret.mTimer = timer;

            mTM.Add(ret);
            return ret;
        }

        /// <summary>
        /// Frame-timer version of TimerRecord for XTimerF, with the same pairing, deduplication and
        /// self-removal rules.
        /// </summary>
        public class FrameTimerRecord : IDisposable
        {
            internal List<Func<bool>> mUpdateList = new List<Func<bool>>();
            public List<FrameTimeoutRecord> mVTimeout = new List<FrameTimeoutRecord>();
            internal XTimerF mTimer;

            bool mDisposed;
            public void AddUpdate(Func<bool> fn)
            {
                if (mUpdateList.IndexOf(fn) < 0)
                {
                    mUpdateList.Add(fn);
                    mTimer.AddUpdateHandler(fn);
                }
            }

            public void RemoveUpdate(Func<bool> fn)
            {
                var index = mUpdateList.IndexOf(fn);
                if (index >= 0)
                {
                    mTimer.RemoveUpdateHandler(fn);
                    mUpdateList.RemoveAt(index);
                }
            }

            /// <summary>
            /// Same lifecycle as TimeoutRecord: OnTimeout runs the callback once and drops the
            /// record from the parent list, and Dispose cancels only while mTI is set.
            /// </summary>
            public class FrameTimeoutRecord
            {
                public TimeoutInfoF mTI;
                public Action<TimeoutInfoF> mFN;
                public FrameTimerRecord mParent;

                public void OnTimeout(TimeoutInfoF _void)
                {
                    if (mFN != null)
                    {
                        mFN(mTI);
                        mFN = null;
                    }

                    mTI = null;
                    if (mParent != null)
                    {
                        var t = mParent.mVTimeout;
                        for (int i = 0, max = t.Count; i < max; i++)
                        {
                            if (t[i] == this)
                            {
                                t.RemoveAt(i);
                                break;
                            }
                        }
                    }
                }

                internal void Dispose()
                {
                    if (mTI != null)
                    {
                        mTI.Cancel();
                        mTI = null;
                        mFN = null;
                    }
                    mParent = null;
                }
            }

            /// <summary>
            /// The LFixed delay is converted to float with an explicit cast before it is handed to
            /// XTimerF.SetTimeout.
            /// </summary>
            public TimeoutInfoF SetTimeout(Action<TimeoutInfoF> fn, LFixed delay)
            {
                var record = new FrameTimeoutRecord();
                record.mParent = this;
                record.mFN = fn;
                record.mTI = mTimer.SetTimeout(record.OnTimeout, (float)delay);
                mVTimeout.Add(record);
                return record.mTI;
            }

            public void RemoveTimeout(Action<TimeoutInfoF> fn)
            {
                for (int i = 0, max = mVTimeout.Count; i < max; i++)
                {
                    var rc = mVTimeout[i];
                    if (rc.mFN == fn)
                    {
                        rc.Dispose();
                        mVTimeout.RemoveAt(i);
                        break;
                    }
                }
            }

            /// <summary>
            /// Mirrors TimerRecord.Dispose: removes update callbacks, then cancels pending frame
            /// timeouts.
            /// </summary>
            public virtual void Dispose()
            {
                if (mDisposed) return;
                mDisposed = true;


                for (int i = 0, max = mUpdateList.Count; i < max; i++)
                {
                    var fn = mUpdateList[i];
                    mTimer.RemoveUpdateHandler(fn);
                }

                for (int i = 0, max = mVTimeout.Count; i < max; i++)
                {
                    var rc = mVTimeout[i];
                    rc.Dispose();
                }

                mTimer = null;
                mUpdateList = null;
                mVTimeout = null;
            }

        }

        /// <summary>
        /// Repeated calls with the same XTimerF return the same record.
        /// </summary>
        public FrameTimerRecord GetTimerF(XTimerF timer)
        {
            for (int i = 0, max = mTMF.Count; i < max; i++)
            {
                if (mTMF[i].mTimer == timer)
                {
                    return mTMF[i];
                }
            }

            var ret = new FrameTimerRecord();
            ret.mTimer = timer;

            mTMF.Add(ret);
            return ret;
        }


        bool mDisposed;
        /// <summary>
        /// Disposes timer records first, then notifier, bridge and click records, and replaces each
        /// list field with what DisposeExt.TryDispose returns. The flag makes later calls do
        /// nothing.
        /// </summary>
        public virtual void Dispose()
        {
            if (mDisposed) return;
            mDisposed = true;

            mTM = DisposeExt.TryDispose(mTM);
            mTMF = DisposeExt.TryDispose(mTMF);
            mNR = DisposeExt.TryDispose(mNR);
            mBZ = DisposeExt.TryDispose(mBZ);
            mUI = DisposeExt.TryDispose(mUI);
        }
    }


    /// <summary>
    /// Usage sample that places direct registrations next to ones made through PanelEventSystem.
    /// Only registrations made through E are undone when E is disposed.
    /// </summary>
    public class TestCaseAAA_2333333
    {
        PanelEventSystem E = new PanelEventSystem();
        public void FOO()
        {
            E_GameEvent.sNotifier.Regist("SERVER_NOTIFY_BEGIN", OnAAA);
            // Goes through E, so OnAAA is recorded and later removed by E's Dispose, unlike the
            // direct Regist on the line above.
            E.GetNotifier(E_GameEvent.sNotifier).Add("SERVER_NOTIFY_BEGIN", OnAAA);


            GameObject obj = null;
            UGUIClickHandler.Get(obj).onPointerClick += OnDelBtnClick;
            // Tracked on the panel-click list of the record for obj, while the line above attaches
            // OnDelBtnClick to onPointerClick outside E.
            E.Get(obj).AddPanelClick(OnDelBtnClick);
        }

        bool OnDelBtnClick(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            return false;

        }

        void OnRecvInfo(IExtensible rsp)
        {
        }

        /// <summary>
        /// Disposing E unregisters every handler and cancels every timeout that was added through
        /// it.
        /// </summary>
        void OnDestroy()
        {
            E = DisposeExt.TryDispose(E);
        }

        void OnAAA(ref EventArguments e)
        {
        }
    }
}
