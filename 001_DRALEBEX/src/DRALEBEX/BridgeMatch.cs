/*
 * Routes incoming commands, keyed by a 16-bit id, to registered handlers in two phases. Invoke
 * first notifies every response callback, then runs the immediate handlers: either the
 * parsed-message handlers in mMap2 or the raw-stream handlers in mMap. Then, under lock(this), it
 * queues a copy of the message for any kernel handler added through RegistKernal in mMap4 or
 * mMap3. UpdateKernalCache later drains that queue under the same lock and calls the kernel
 * handlers, so those handlers see a message only once it has been called. The constructor stores
 * the instance as VMConfig.MatchNetBridge.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using ProtoBuf;
using UnityEngine;

namespace DRALEBEX
{
    public class BridgeMatch : SimpleSingleton<BridgeMatch>, IBridge, ICoreComponent, IDisposable
    {
        /// <summary>
        /// Response observers added by SetCallback; the list stays null until the first one is
        /// added.
        /// </summary>
        List<Action<uint>> mRspCallbackList;
        /// <summary>
        /// Shared iterators reused by every dispatch: each dispatch stores its message on them
        /// before ForEach, overwriting the previous one.
        /// </summary>
        private BridgeZone.Fn1Iterator mIter1 = new BridgeZone.Fn1Iterator();
        private BridgeZone.Fn2Iterator mIter2 = new BridgeZone.Fn2Iterator();
        /// <summary>
        /// mMap holds raw-stream handlers and mMap2 parsed-message handlers, both run at once by
        /// Invoke; a command present in both reaches only mMap2's handlers.
        /// </summary>
        public Dictionary<ushort,XFnList<Action<StreamTool>>> mMap = new Dictionary<ushort, XFnList<Action<StreamTool>>>();
        public Dictionary<ushort, XFnList<Action<IExtensible>>> mMap2 = new Dictionary<ushort, XFnList<Action<IExtensible>>>();
        /// <summary>
        /// mMap3 (parsed) and mMap4 (raw) hold kernel handlers that run only from
        /// UpdateKernalCache; they and the queues below are touched under lock(this).
        /// </summary>
        public Dictionary<ushort, XFnList<Action<IExtensible>>> mMap3 = new Dictionary<ushort, XFnList<Action<IExtensible>>>();
        public Dictionary<ushort, XFnList<Action<StreamTool>>> mMap4 = new Dictionary<ushort, XFnList<Action<StreamTool>>>();
        /// <summary>
        /// Parallel lists: entry i of mCachedCmdPb is the command for message i of mCachedDataPb.
        /// </summary>
        public List<ushort> mCachedCmdPb = new List<ushort>();
        public List<IExtensible> mCachedDataPb = new List<IExtensible>();

        /// <summary>
        /// One command per queued raw message; mCachedDataStream holds one record per command in
        /// the same order, an Int32 byte count followed by that many bytes.
        /// </summary>
        public List<ushort> mCachedCmdSteam = new List<ushort>();
        public StreamTool mCachedDataStream = new StreamTool(1024);
        /// <summary>
        /// mCachedSwap receives one record's body at a time for the kernel handlers, and mSwap is
        /// the buffer handed to CopyTo for each copy.
        /// </summary>
        public StreamTool mCachedSwap = new StreamTool(1024);
        public byte[] mSwap = new byte[1024];
        int looping = -1;
        public BridgeMatch()
        {
            VMConfig.MatchNetBridge = this;
            SuspendThis(true);
        }

        /// <summary>
        /// Drains everything Invoke queued, parsed messages first and raw ones after, then empties
        /// the queues; the lock is held for the whole pass, so Invoke cannot append mid-drain and
        /// the handlers run with the lock held.
        /// </summary>
        public void UpdateKernalCache(int contextPtr)
        {
            lock (this)
            {
                XFnList<System.Action<ProtoBuf.IExtensible>> fnList = null;
                // A queued command whose kernel handlers have since been removed is skipped, and
                // its message is still discarded by the clears at the end.
                for (int i = 0, imax = this.mCachedCmdPb.Count; i < imax; i++)
                {
                    ushort cmd = this.mCachedCmdPb[i];
                    IExtensible rsp = this.mCachedDataPb[i];
                    if (this.mMap3.TryGetValue(cmd,out fnList))
                    {
                        RequestDetector.GetData().Add(cmd, false);
                        this.mIter2.rsp = rsp;
                        fnList.ForEach(this.mIter2);
                    }
                }

                XFnList<System.Action<StreamTool>> fnList2 = null;
                // Reading starts from the first record in the cache.
                this.mCachedDataStream.Position = 0;
                for (int i = 0, imax = this.mCachedCmdSteam.Count; i < imax; i++)
                {
                    ushort cmd = this.mCachedCmdSteam[i];
                    // Cleared for every record so each handler sees only its own message's bytes.
                    this.mCachedSwap.Clear();
                    // The length is read and the bytes copied even when no handler matches, which
                    // leaves the read position on the next record's prefix; records of 10 and 4
                    // bytes are read as 10, ten bytes, 4, four bytes.
                    int count = this.mCachedDataStream.In.ReadInt32();
                    this.mCachedDataStream.CopyTo(this.mCachedSwap, count, this.mSwap);
                    if (this.mMap4.TryGetValue(cmd, out fnList2))
                    {
                        this.mIter1.st = this.mCachedSwap;
                        fnList2.ForEach(this.mIter1);
                    }
                }
                // Clearing after dispatch delivers each queued message once.
                mCachedCmdPb.Clear();
                mCachedDataPb.Clear();
                mCachedCmdSteam.Clear();
                mCachedDataStream.Clear();
            }
        }

        /// <summary>
        /// Appends to the command's existing kernel list or creates one; it is locked because mMap3
        /// is shared with Invoke and UpdateKernalCache.
        /// </summary>
        public void RegistKernal(ushort cmd, Action<ProtoBuf.IExtensible> fn)
        {
            lock (this)
            {
                XFnList<System.Action<ProtoBuf.IExtensible>> fnList = null;
                if (this.mMap3.TryGetValue(cmd, out fnList))
                {
                    fnList.Add(fn);
                    return;
                }
                fnList = new XFnList<System.Action<ProtoBuf.IExtensible>>();
                fnList.Add(fn);
                mMap3.Add(cmd, fnList);
            }
        }

        /// <summary>
        /// Raw-stream counterpart of the overload above, using mMap4.
        /// </summary>
        public void RegistKernal(ushort cmd, Action<StreamTool> fn)
        {
            lock (this)
            {
                XFnList<System.Action<StreamTool>> fnList = null;
                if (this.mMap4.TryGetValue(cmd, out fnList))
                {
                    fnList.Add(fn);
                    return;
                }
                fnList = new XFnList<System.Action<StreamTool>>();
                fnList.Add(fn);
                mMap4.Add(cmd, fnList);
            }
        }
        /// <summary>
        /// The list stays in mMap3 even when emptied, and messages already queued are dropped at
        /// drain time if no handler is left.
        /// </summary>
        public void RemoveKernal(ushort cmd, Action<IExtensible> fn)
        {
            lock (this)
            {
                XFnList<System.Action<ProtoBuf.IExtensible>> fnList = null;
                if (this.mMap3.TryGetValue(cmd, out fnList))
                {
                    fnList.Remove(fn);
                }
            }
        }
        public void RemoveKernal(ushort cmd, Action<StreamTool> fn)
        {
            lock (this)
            {
                XFnList<System.Action<StreamTool>> fnList = null;
                if (this.mMap4.TryGetValue(cmd, out fnList))
                {
                    fnList.Remove(fn);
                }
            }
        }
        /// <summary>
        /// Immediate-dispatch registration; unlike RegistKernal it takes no lock.
        /// </summary>
        public void Regist(ushort cmd, Action<StreamTool> fn)
        {
            XFnList<System.Action<StreamTool>> fnList = null;
            if (this.mMap.TryGetValue(cmd, out fnList))
            {
                fnList.Add(fn);
                return;
            }
            fnList = new XFnList<System.Action<StreamTool>>();
            fnList.Add(fn);
            this.mMap.Add(cmd, fnList);
        }
        public void Regist(ushort cmd, Action<ProtoBuf.IExtensible> fn)
        {
            XFnList<System.Action<ProtoBuf.IExtensible>> fnList = null;
            if (this.mMap2.TryGetValue(cmd, out fnList))
            {
                fnList.Add(fn);
                return;
            }
            fnList = new XFnList<System.Action<ProtoBuf.IExtensible>>();
            fnList.Add(fn);
            this.mMap2.Add(cmd, fnList);
        }
        /// <summary>
        /// Notifies callbacks, dispatches to the immediate handlers, then queues for the kernel
        /// handlers; the queueing step resets the stream position, so reads done by the immediate
        /// handlers do not affect it.
        /// </summary>
        public void Invoke(ushort cmd, StreamTool stream)
        {
            InvokeCallback(cmd);
            XFnList<System.Action<StreamTool>> fnList = null;
            XFnList<System.Action<ProtoBuf.IExtensible>> fnList2 = null;
            // Parsed handlers take precedence, and a null result from MakeInstance ends the
            // immediate dispatch without falling back to mMap.
            if (this.mMap2.TryGetValue(cmd, out fnList2))
            {
                IExtensible inst = PBReflectorMatch.MakeInstance(cmd, stream.Buffer);
                if (inst != null)
                {
                    this.mIter2.rsp = inst;
                    fnList2.ForEach(this.mIter2);
                }
            }
            else if (this.mMap.TryGetValue(cmd, out fnList))
            {
                this.mIter1.st = stream;
                fnList.ForEach(this.mIter1);
            }

            lock (this)
            {
                XFnList<System.Action<StreamTool>> fnList3 = null;
                XFnList<System.Action<IExtensible>> fnList4 = null;
                // Raw kernel handlers take precedence over parsed ones; Position is reset so the
                // whole body, from the start, is stored behind its Int32 length.
                if (mMap4.TryGetValue(cmd, out fnList3))
                {
                    stream.Position = 0;
                    int count = stream.BytesAvaliable;
                    mCachedCmdSteam.Add(cmd);
                    mCachedDataStream.Out.Write(count);
                    stream.CopyTo(mCachedDataStream, count, mSwap);
                }
                else if (mMap3.TryGetValue(cmd, out fnList4))
                {
                    // Parsed again, so kernel handlers receive a separate instance from the one
                    // the immediate handlers got.
                    IExtensible inst = PBReflectorMatch.MakeInstance(cmd, stream.Buffer);
                    if (inst != null)
                    {
                        mCachedCmdPb.Add(cmd);
                        mCachedDataPb.Add(inst);
                    }
                }
            }
        }

        /// <summary>
        /// Calls each non-null callback with the command widened to uint; the count is read once,
        /// so callbacks added during the loop first run on the next message.
        /// </summary>
        private void InvokeCallback(uint rspID)
        {
            if (null != mRspCallbackList)
            {
                for (int i = 0, max = mRspCallbackList.Count; i < max; ++i)
                {
                    Action<uint> callback = mRspCallbackList[i];
                    if (null == callback)
                    {
                        continue;
                    }
                    callback(rspID);
                }
            }
        }
        /// <summary>
        /// The cast keeps only the low 16 bits, so 65537 registers under command 1.
        /// </summary>
        public void Regist(uint cmd, Action<StreamTool> fn)
        {
            Regist((ushort)cmd, fn);
        }
        public void Regist(uint cmd, Action<IExtensible> fn)
        {
            Regist((ushort)cmd, fn);
        }
        public void Remove(uint cmd,Action<StreamTool> fn)
        {
            XFnList<System.Action<StreamTool>> fnList = null;
            if (this.mMap.TryGetValue((ushort)cmd, out fnList))
            {
                fnList.Remove(fn);
            }
        }
        public void Remove(uint cmd, Action<IExtensible> fn)
        {
            XFnList<System.Action<IExtensible>> fnList = null;
            if (this.mMap2.TryGetValue((ushort)cmd, out fnList))
            {
                fnList.Remove(fn);
            }
        }
        /// <summary>
        /// Duplicates are kept, so a callback added twice runs twice per message.
        /// </summary>
        public void SetCallback(Action<uint> fn)
        {
            if (null == mRspCallbackList)
                mRspCallbackList = new List<System.Action<uint>>();
            mRspCallbackList.Add(fn);
        }
        /// <summary>
        /// Empties the list but keeps it allocated.
        /// </summary>
        public void ClearCallBack()
        {
            if (null != mRspCallbackList)
            {
                mRspCallbackList.Clear();
            }
        }
        /// <summary>
        /// Delivers an already built message to mMap2's handlers only: no callbacks, no parsing and
        /// no kernel queueing.
        /// </summary>
        public void Test(ushort cmd, IExtensible rsp)
        {
            XFnList<Action<IExtensible>> fnList = null;
            if (this.mMap2.TryGetValue(cmd, out fnList))
            {
                this.mIter2.rsp = rsp;
                fnList.ForEach(this.mIter2);
            }
        }
        int mOrigin;
        int mMax;
        /// <summary>
        /// Both values are cast to int; in an unchecked context a uint above int.MaxValue becomes
        /// negative.
        /// </summary>
        void ICoreComponent.InitMagicDominoes(uint a, uint b)
        {
            mOrigin = (int)a;
            mMax = (int)b;
        }

        public void Dispose()
        {
        }
    }
}
