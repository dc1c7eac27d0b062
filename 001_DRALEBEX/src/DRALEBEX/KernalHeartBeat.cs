/*
 * Measures round-trip delay to the battle server over UDP. Tick sends a ping whenever more than
 * 5000 ms have passed, carrying a sequence number and the send time. OnRsp records the delay when
 * a reply carrying the current sequence arrives. Results go into a ServerStatusInfo for the battle
 * server address at its port plus one. The reply handler is registered with the UDP bridge, and it
 * is registered again or removed as kernel notifications report the UDP manager being created or
 * disposed.
 */
using System;
using System.Net.Sockets;
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
	public class KernalHeartBeat : IObserver
	{
		private const int INTERVAL = 5000;



		private DateTime mLastTime = DateTime.Now;
		private PingManager.Msg mMsg = new PingManager.Msg();
		private StreamTool mSendStream = new StreamTool(16);
		private ServerStatusInfo mStatusInfo;

		private bool mRegist;
		private Action<StreamTool> mOnRsp;

		private bool mDisposed;



		public KernalHeartBeat()
		{
			ServerInfo sinfo = VMConfig.BattleServer;
			mStatusInfo = new ServerStatusInfo(sinfo.ServerIp, sinfo.ServerPort + 1, 1);
			VMConfig.SetServerStatusInfo(mStatusInfo);

			mOnRsp = OnRsp;
			FastNotifier fn = KernalCache.Instance.KernalNotifier;
			fn.Regist(E_KernalEvent.UDP_MANAGER_CREATED, this);
			fn.Regist(E_KernalEvent.UDP_MANAGER_DISPOSED, this);
			SetNetCallback(true);
		}

		/// <summary>
		/// Guards against double registration; mRegist is set only once the bridge is available.
		/// </summary>
		private void SetNetCallback(bool regist)
		{
			if (mRegist == regist)
			{
				return;
			}
			// A failed attempt leaves mRegist false, so a later UDP_MANAGER_CREATED registers the
			// handler again.
			mRegist = false;
			KernalCache kc = KernalCache.Instance;
			if (kc == null)
			{
				return;
			}
			NetworkManagerUDP nm = kc.NetworkManagerUDP;
			BridgeUDP br = nm.GetBridge();
			if (br == null)
			{
				return;
			}
			mRegist = regist;
			if (regist)
			{
				br.Regist(E_NetMatchCmd.RSP_PING, mOnRsp);
			}
			else
			{
				br.Remove(E_NetMatchCmd.RSP_PING, mOnRsp);
			}
		}

		public void Tick()
		{
			// Uses wall-clock time, so the owner must call Tick regularly for pings to go out.
			DateTime ct = DateTime.Now;
			if ((ct - mLastTime).TotalMilliseconds > INTERVAL)
			{
				mLastTime = ct;
				SendHeartBeatReq(ct.ToBinary());
			}
		}

		private void SendHeartBeatReq(long L)
		{
			if (mDisposed)
			{
				return;
			}
			mStatusInfo.SendCount++;
			mStatusInfo.SendSeq++;
			mStatusInfo.Sequence++;
			mMsg.Sequence = mStatusInfo.Sequence;
			mMsg.ServerIndex = 0;
			mMsg.SendTime = L;
			// The shared stream is rewound before encoding and again before TestSend and SendCmd,
			// so both read the message from its start.
			mSendStream.Position = 0;
			mMsg.Encode(mSendStream);
			mSendStream.Position = 0;
			mStatusInfo.TestSend(mSendStream);
			// Check runs before Sending is set for this ping, so it sees whether the previous ping
			// is still unanswered.
			Check();
			KernalCache kc = KernalCache.Instance;
			if (kc == null)
			{
				return;
			}
			NetworkManagerUDP nm = kc.NetworkManagerUDP;
			if (nm == null)
			{
				return;
			}
			mStatusInfo.Sending = true;
			nm.SendCmd(E_NetMatchCmd.REQ_PING, mSendStream);
		}

		private void Check()
		{
			if (mStatusInfo.Sending == false)
			{
				return ;
			}
			// An earlier ping that was never answered is recorded as a delay of -1.
			mStatusInfo.AddDelayMS(-1);
		}

		private void OnRsp(StreamTool st)
		{
			st.Position = 0;
			mStatusInfo.TestRecv(st);
			mMsg.Decode(st);
			// Replies to older pings are dropped; only the latest sequence is counted.
			if (mMsg.Sequence != mStatusInfo.Sequence)
			{
				return;
			}

			DateTime dt = DateTime.Now;
			DateTime dt2 = DateTime.FromBinary(mMsg.SendTime);
			// The delay is now minus the decoded send time. A ping sent at T and answered at T
			// plus 120 ms records 120.
			int delayms = (int)(dt - dt2).TotalMilliseconds;
			mStatusInfo.AddDelayMS(delayms);
			mStatusInfo.Sending = false;
			mStatusInfo.RecvCount++;
		}

		public void Dispose()
		{
			if (mDisposed)
			{
				return;
			}
			mDisposed = true;
			// The handler is removed before the stream is disposed, and SendHeartBeatReq checks
			// mDisposed first, so the disposed stream is not written to again.
			SetNetCallback(false);
			if (mSendStream != null)
			{
				mSendStream.Dispose();
				mSendStream = null;
			}
			KernalCache kc = KernalCache.Instance;
			if (kc == null)
			{
				return;
			}
			FastNotifier fn = kc.KernalNotifier;
			fn.Remove(E_KernalEvent.UDP_MANAGER_CREATED, this);
			fn.Remove(E_KernalEvent.UDP_MANAGER_DISPOSED, this);
		}


		public void OnMessage(ref EventArgumentsF e)
		{
			switch (e.type)
			{
				case E_KernalEvent.UDP_MANAGER_CREATED:
					SetNetCallback(true);
					break;

				case E_KernalEvent.UDP_MANAGER_DISPOSED:
					SetNetCallback(false);
					break;

				default:
					break;
			}
		}
	}
}
