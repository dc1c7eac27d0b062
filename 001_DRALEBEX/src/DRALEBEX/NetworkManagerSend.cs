using System;
using System.Collections.Generic;
using ProtoBuf;

namespace DRALEBEX
{
	/// <summary>
	/// Sends zone requests that have a reply. While a request waits for its reply (up to
	/// WAIT_SECONDS), sending the same request again is dropped, so a second click does not ask
	/// twice. A reply id of 0 means the request is not tracked.
	/// </summary>
	public class NetworkManagerSend : SimpleSingleton<NetworkManagerSend>
	{
		public const double WAIT_SECONDS = 10.0;

		// Reply id -> the time its request went out.
		private Dictionary<uint, DateTime> mSentTime = new Dictionary<uint, DateTime>();

		public NetworkManagerSend()
		{
			SuspendThis(true);
			BridgeZone.Instance.SetCallback(OnArrival);
		}

		public bool SendCmd(uint cmd, uint rspCmd, IExtensible msg)
		{
			if (rspCmd != 0)
			{
				DateTime sent;
				if (mSentTime.TryGetValue(rspCmd, out sent) && (DateTime.Now - sent).TotalSeconds < WAIT_SECONDS)
				{
					return false;
				}
				mSentTime[rspCmd] = DateTime.Now;
			}
			return NetworkManager.Instance.SendCmd(cmd, msg);
		}

		private void OnArrival(uint rspCmd)
		{
			mSentTime.Remove(rspCmd);
		}

		/// <summary>
		/// Forgets every request waiting for its reply, as when the link is made anew.
		/// </summary>
		public void ClearCmdCache()
		{
			mSentTime.Clear();
		}
	}
}
