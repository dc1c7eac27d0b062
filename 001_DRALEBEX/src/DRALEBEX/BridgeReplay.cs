/*
 * Dispatches commands, keyed by a 16-bit id, to registered handlers in a single immediate pass.
 * Invoke notifies every response callback first. It then parses the buffer with PBReflectorReplay
 * and calls the parsed-message handlers in mMap2, or, when the command has none there, hands the
 * raw stream to the handlers in mMap. Unlike BridgeMatch it keeps no kernel queue, and none of its
 * methods lock.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using ProtoBuf;
using UnityEngine;

namespace DRALEBEX
{
    public class BridgeReplay : SimpleSingleton<BridgeReplay>, IBridge
    {
        List<Action<uint>> mRspCallbackList;
        private BridgeZone.Fn1Iterator mIter1 = new BridgeZone.Fn1Iterator();
        private BridgeZone.Fn2Iterator mIter2 = new BridgeZone.Fn2Iterator();
        /// <summary>
        /// mMap holds raw-stream handlers and mMap2 parsed-message handlers; both start with room
        /// for 128 commands.
        /// </summary>
        public Dictionary<ushort, XFnList<Action<StreamTool>>> mMap = new Dictionary<ushort, XFnList<Action<StreamTool>>>(128);
        public Dictionary<ushort, XFnList<Action<IExtensible>>> mMap2 = new Dictionary<ushort, XFnList<Action<IExtensible>>>(128);
        int looping = -1;
        public BridgeReplay()
        {
        }

        /// <summary>
        /// Appends to the command's existing list or creates one; Remove never takes an emptied
        /// list out of the map.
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
        public void Invoke(ushort cmd, StreamTool stream)
        {
            InvokeCallback(cmd);
            XFnList<System.Action<StreamTool>> fnList = null;
            XFnList<System.Action<IExtensible>> fnList2 = null;
            // mMap2 takes precedence; a null parse result ends dispatch, and mMap is not tried as
            // a fallback.
            if (this.mMap2.TryGetValue(cmd, out fnList2))
            {
                IExtensible inst = PBReflectorReplay.MakeInstance(cmd, stream.Buffer);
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
        }

        /// <summary>
        /// Runs before any handler, with the command widened to uint; null entries are skipped and
        /// the count is fixed when the loop starts.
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
        /// Only the low 16 bits of cmd survive the cast, so 65536 maps to command 0.
        /// </summary>
        public void Regist(uint cmd, Action<StreamTool> fn)
        {
            Regist((ushort)cmd, fn);
        }
        public void Regist(uint cmd, Action<IExtensible> fn)
        {
            Regist((ushort)cmd, fn);
        }
        public void Remove(uint cmd, Action<StreamTool> fn)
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
        /// Creates the list on first use; duplicates are kept and each registration runs once per
        /// message.
        /// </summary>
        public void SetCallback(Action<uint> fn)
        {
            if (null == mRspCallbackList)
                mRspCallbackList = new List<System.Action<uint>>();
            mRspCallbackList.Add(fn);
        }
        public void ClearCallBack()
        {
            if (null != mRspCallbackList)
            {
                mRspCallbackList.Clear();
            }
        }
        /// <summary>
        /// Feeds an already built message straight to mMap2's handlers, bypassing callbacks and
        /// parsing.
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
    }
}
