/*
 * Maps 16-bit command ids to handler lists and dispatches incoming messages to them in one
 * immediate pass, with no response callbacks and no locking. Invoke parses the buffer with
 * PBReflectorMatch when the command has parsed-message handlers in mMap2, and otherwise hands the
 * raw stream to mMap's handlers. The class is not a singleton, so each instance keeps its own
 * registrations.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using ProtoBuf;
using UnityEngine;

namespace DRALEBEX
{
    public class BridgeUDP : IBridge
    {
        private BridgeZone.Fn1Iterator mIter1 = new BridgeZone.Fn1Iterator();
        private BridgeZone.Fn2Iterator mIter2 = new BridgeZone.Fn2Iterator();
        int looping = -1;

        /// <summary>
        /// mMap holds raw-stream handlers and mMap2 parsed-message handlers, both with room for 128
        /// commands at the start.
        /// </summary>
        public Dictionary<ushort, XFnList<Action<StreamTool>>> mMap = new Dictionary<ushort, XFnList<Action<StreamTool>>>(128);
        public Dictionary<ushort, XFnList<Action<IExtensible>>> mMap2 = new Dictionary<ushort, XFnList<Action<IExtensible>>>(128);
        public BridgeUDP()
        {
        }

        /// <summary>
        /// The uint overloads keep only the low 16 bits, so 70000 becomes command 4464.
        /// </summary>
        public void Regist(uint cmd, Action<StreamTool> fn)
        {

            Regist((ushort)cmd, fn);
        }
        public void Regist(uint cmd, Action<IExtensible> fn)
        {
            Regist((ushort)cmd, fn);
        }
        /// <summary>
        /// Appends to the command's existing list or creates a new one.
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
        /// Does nothing for a command that was never registered; the list stays in the map even
        /// when emptied.
        /// </summary>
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
        /// Dispatch runs on the caller's thread with no lock, so registration from another thread
        /// is not serialized with it.
        /// </summary>
        public void Invoke(ushort cmd, StreamTool stream)
        {
            XFnList<System.Action<StreamTool>> fnList = null;
            XFnList<System.Action<IExtensible>> fnList2 = null;
            // Parsing uses the match reflector; a null result ends dispatch without trying mMap,
            // and a command in both maps reaches only mMap2's handlers.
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
        }

    }
}
