/*
 * Sends one request and hands its reply to a single callback, with an optional timeout. SendCmd
 * cancels any pending timer, stores the reply command and callback, registers OnRsp with
 * BridgeZone for that reply command, arms a timer only when a timeout callback is given, and then
 * sends. OnRsp or OnTimeout, whichever runs first, unregisters OnRsp. OnRsp also cancels the
 * timer, so the timeout callback does not run after a reply.
 */
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;
using System;

namespace DRALEBEX
{
    public class NetSendWithCheckRspTimeout : SimpleSingleton<NetSendWithCheckRspTimeout>
    {
        public Action mOnTimeout;
        public Action<IExtensible> mOnRsp;
        TimeoutInfo mTI;
        uint mRspCmd;
        public void SendCmd(uint cmd, uint RspCmd, IExtensible req, Action<IExtensible> onRsp,float timeoutMS = 0,System.Action timeoutCallback = null)
        {
            // A null request returns before any state changes, so nothing is registered and no
            // callback will run.
            if(req == null)
            {
                return;
            }

            // Cancelling the earlier timer stops a previous request's timeout from running against
            // the state stored for this one.
            if (mTI != null)
            {
                mTI.Cancel();
                mTI = null;
            }
            mRspCmd = RspCmd;
            mOnRsp = onRsp;
            BridgeZone.Instance.Regist(RspCmd, OnRsp);
            // With no timeout callback no timer is armed, and OnRsp stays registered until a reply
            // arrives.
            if (timeoutCallback!= null)
            {
                this.mOnTimeout = timeoutCallback;
                mTI = GlobalLogic.gGlobalTimer.SetTimeout(OnTimeout, timeoutMS);
            }

            NetworkManager.Instance.SendCmd(cmd, req);
        }

        void OnTimeout(TimeoutInfo ti)
        {
            BridgeZone.Instance.Remove(mRspCmd, OnRsp);
            mTI = null;
            if(mOnTimeout != null)
            {
                mOnTimeout();
                mOnTimeout = null;
            }
        }
        void OnRsp(IExtensible rsp)
        {
            BridgeZone.Instance.Remove(mRspCmd, OnRsp);
            // The callback is copied and cleared before it is called, so a SendCmd made from
            // inside it keeps the new callback it stores.
            Action<IExtensible> onRsp = mOnRsp;
            mOnRsp = null;

            if(mTI != null)
            {
                mTI.Cancel();
                mTI = null;
                mOnTimeout = null;
            }

            if (onRsp != null)
            {
                onRsp(rsp);
            }
        }
    }
}
