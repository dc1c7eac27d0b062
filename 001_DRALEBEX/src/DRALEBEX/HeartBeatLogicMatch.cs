/*
 * Sends heartbeat requests every set number of seconds, tracks whether a reply is outstanding and,
 * after more than 10 seconds without one, disposes the network manager. The constructor wires a
 * bridge handler for the reply and three callbacks: a once-per-second tick that triggers SendReq,
 * a per-update timeout check and a per-update report timer. For one of the two request IDs, the
 * reply also updates network delay, server time and the client-server clock offset. Dispose must
 * be called to unhook every callback.
 */
using proto;
using System;
using UnityEngine;

namespace DRALEBEX
{
    public class HeartBeatLogicMatch : System.IDisposable
    {
        /// <summary>
        /// While true, the reply timeout stops accumulating and is reset each update.
        /// </summary>
        public bool bInBattleResLoading = false;
        private GameHeartBeat mReq = new GameHeartBeat();
        private HeartBeatReq mReqZone = new HeartBeatReq();
        GameHeartBeat mRsp;
        HeartBeatRsp mRspZone;
        INetworkManager mNet;
        IBridge mBridge;
        uint GAME_HEART_BEAT_RSP;
        uint GAME_HEART_BEAT_REQ;

        /// <summary>
        /// The bridge is used without a null check, so it must be non-null. A null network only
        /// skips the second timer and makes SendReq a no-op. A first request goes out at once,
        /// before the per-update handlers are added.
        /// </summary>
        public HeartBeatLogicMatch(INetworkManager net, IBridge bridge,
            uint HEART_BEAT_REQ,
            uint HEART_BEAT_RSP)
        {
            bInBattleResLoading = false;

            mFirstSend = true;
            mNet = net;
            mBridge = bridge;
            if (mNet != null)
            {
                GlobalLogic.GlobalSecondTimer.SetTimer(OnSecondTick);
            }

            GAME_HEART_BEAT_REQ = HEART_BEAT_REQ;
            GAME_HEART_BEAT_RSP = HEART_BEAT_RSP;
            mBridge.Regist(GAME_HEART_BEAT_RSP, OnHeartBeatRsp);



            SendReq();

            // The delegates are kept in fields so the same instances can be handed to
            // RemoveUpdateHandler later.
            mOnCheckingTimeout = OnCheckingTimeout;
            mCheckingReportTime = OnCheckingReportTime;


            mOldTime = DateTime.Now;
            GlobalLogic.gTimer.AddUpdateHandler(mOnCheckingTimeout);
            GlobalLogic.gTimer.AddUpdateHandler(mCheckingReportTime);
        }

        /// <summary>
        /// Both branches clear the pending state; enabling removes the handler before adding it so
        /// it is never registered twice.
        /// </summary>
        public void EnableCheckingTimeout(bool bEnbale)
        {
            if (bEnbale)
            {

                mWaitingForResponsed = false;
                mElapsedTime_RspTimeout = 0f;


                GlobalLogic.gTimer.RemoveUpdateHandler(mOnCheckingTimeout);
                GlobalLogic.gTimer.AddUpdateHandler(mOnCheckingTimeout);
            }
            else
            {
                mWaitingForResponsed = false;
                mElapsedTime_RspTimeout = 0f;


                GlobalLogic.gTimer.RemoveUpdateHandler(mOnCheckingTimeout);

            }
        }

        float mElapsedTime_ReportTime = 0;

        int mLoginServerTime = 0;
        Func<float, bool> mCheckingReportTime;
        bool IsCanReport = false;
        /// <summary>
        /// Every 60 seconds of accumulated update time it sets IsCanReport, which the next
        /// heartbeat reply consumes.
        /// </summary>
        private bool OnCheckingReportTime(float t)
        {

            mElapsedTime_ReportTime += t;

            if (mElapsedTime_ReportTime >= 60)  //固定上报时间(开发调试写死60s)
            {
                IsCanReport = true;
                mElapsedTime_ReportTime = 0;
            }
            return false;
        }

        private void SendReportOnLineTime(int NowTime)
        {
            int OnlineTIme = NowTime - mLoginServerTime;

        }

        Func<float, bool> mOnCheckingTimeout;
        float mElapsedTime_RspTimeout = 0f;
        bool mWaitingForResponsed = false;
        DateTime mOldTime = DateTime.Now;
        /// <summary>
        /// Ignores the t passed in and measures wall-clock time since the previous call instead,
        /// capped at 0.5 seconds per call so one long stall cannot trigger the timeout alone; at
        /// about 60 calls per second roughly 10 seconds of real waiting pass before the total
        /// exceeds 10. The total grows only while a reply is pending and no resource loading is
        /// flagged, and resets otherwise.
        /// </summary>
        private bool OnCheckingTimeout(float t)
        {
            DateTime now = DateTime.Now;
            t = (float)((now - mOldTime).TotalSeconds);
            mOldTime = now;
            if (mWaitingForResponsed == true && bInBattleResLoading == false)
            {
                if (t > 0.5f)
                    t = 0.5f;
                mElapsedTime_RspTimeout += t;

                if (mElapsedTime_RspTimeout > 10f)
                {
                    // Only a NetworkManager is disposed; any other INetworkManager is left alone.
                    if (mNet is NetworkManager)
                    {
                        NetworkManager net = mNet as NetworkManager;
                        if (net != null)
                        {
                            net.Dispose(true);
                        }
                    }
                }
            }
            else
            {
                mElapsedTime_RspTimeout = 0f;
            }
            return false;
        }

        bool mFirstSend = true;

        private void OnHeartBeatRsp(ProtoBuf.IExtensible rsp)
        {
            // Any reply clears the pending flag; the payload is read as a HeartBeatRsp only when
            // the request ID is 131076u.
            mWaitingForResponsed = false;

            if (GAME_HEART_BEAT_REQ == 131076u)
            {
                HeartBeatRsp rspZone = rsp as HeartBeatRsp;
                if (rspZone != null)
                {
                    DateTime clientNow = DateTime.Now;
                    // time_ms is decoded with FromBinary to match the DateTime.ToBinary value
                    // SendReq puts in the request, so delay is the milliseconds between that value
                    // and now.
                    DateTime dt = DateTime.FromBinary(rspZone.time_ms);

                    DateTime dataTime = dt;
                    double delay = (clientNow - dataTime).TotalMilliseconds;

                    DataManager dataManager = DataManager.Instance;
                    dataManager.mNetDelay = delay;

                    UIPanelManager.HideHeartBeatWaitingPanel();

                    DataGlobal dataGlobal = dataManager.GlobalData;


                    dataGlobal.CurServerTime = rspZone.time_now;

                    // The first positive server time seen is kept as the login time.
                    mLoginServerTime = mLoginServerTime > 0 ? mLoginServerTime : (int)rspZone.time_now;

                    if (IsCanReport)
                    {
                        SendReportOnLineTime((int)rspZone.time_now);
                        IsCanReport = false;
                        mElapsedTime_ReportTime = 0;
                    }

                    // The clock offset is computed once, reading time_now as seconds since the
                    // Unix epoch in local time; a client clock 3 seconds ahead of the server gives
                    // an offset of 3.
                    if (dataGlobal.IsRecordTimeDeviation == false)
                    {
                        dataGlobal.IsRecordTimeDeviation = true;
                        DateTime timestamp = TimeZone.CurrentTimeZone.ToLocalTime(
                        new DateTime(1970, 1, 1));
                        DateTime serverDT = timestamp.AddSeconds(dataGlobal.CurServerTime);

                        dataGlobal.ClientAndServerTimeDeviation = (DateTime.Now - serverDT).TotalSeconds;
                    }
                }

            }
        }

        /// <summary>
        /// A pending reply is flagged and the timeout total reset before sending, so each send
        /// starts a new timeout window. The same request objects are reused on every call.
        /// </summary>
        public void SendReq()
        {
            if (mNet == null) return;

            long now = DateTime.Now.ToBinary();

            mWaitingForResponsed = true;
            mElapsedTime_RspTimeout = 0;

            if (GAME_HEART_BEAT_REQ == 131076u)
            {
                mReqZone.cur_action = DataManager.Instance.GlobalData.CurGameState;
                mReqZone.time_ms = now;
                mNet.SendCmd(GAME_HEART_BEAT_REQ, mReqZone);

            }
            else if (GAME_HEART_BEAT_REQ == 1000u)
            {
                mReq.network_info = InsExt.CreateWhenNull<GameHeartBeat.NetworkInfo>(mReq.network_info);
                mReq.network_info.network_type = DataManager.Instance.CurNetType;
                mReq.network_info.latency = (int)DataManager.Instance.mNetDelay;
                // reset_kcp is true only on this instance's first send of the 1000u variant.
                if (mFirstSend)
                {
                    mReq.reset_kcp = true;
                    mFirstSend = false;
                }
                else
                {
                    mReq.reset_kcp = false;
                }
                mNet.SendCmd(GAME_HEART_BEAT_REQ, mReq);
            }
        }
        int mElapsed;
        /// <summary>
        /// Sends once every GameConfig.HEART_DURING ticks: with a value of 5 the counter goes 1 to
        /// 5, sends, and restarts at 0.
        /// </summary>
        private void OnSecondTick()
        {
            mElapsed++;
            if (mElapsed >= GameConfig.HEART_DURING)
            {
                mElapsed = 0;
                SendReq();
            }
        }
        /// <summary>
        /// mNet is cleared first so any SendReq reached during teardown returns at once; each
        /// callback is unhooked and its field cleared, so a repeated Dispose skips them.
        /// </summary>
        public void Dispose()
        {
            mNet = null;
            GlobalLogic.GlobalSecondTimer.RemoveTimer(OnSecondTick);
            if (mBridge != null)
            {
                mBridge.Remove(GAME_HEART_BEAT_RSP, OnHeartBeatRsp);
                mBridge = null;
            }

            if (mOnCheckingTimeout != null)
            {
                GlobalLogic.gTimer.RemoveUpdateHandler(mOnCheckingTimeout);
                mOnCheckingTimeout = null;
            }
            if (mCheckingReportTime != null)
            {
                GlobalLogic.gTimer.RemoveUpdateHandler(mCheckingReportTime);
                mCheckingReportTime = null;
            }

        }
    }
}
