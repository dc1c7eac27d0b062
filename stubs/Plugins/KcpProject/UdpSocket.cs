// Stand-in for the KCP library's KcpProject.v2.UdpSocket: a client socket sending reliable (Kcp) and unreliable messages as real UDP datagrams, stepped by Update.
// Compiled into the game assembly (it carries the game's XByteArray), not into Plugins.dll.
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using DRALEBEX;

namespace KcpProject.v2
{
	public class UdpSocket : IDisposable
	{
		readonly Action<XByteArray> mOnRecv;
		Action<byte[], int> mOnUnreliable;
		Socket mSocket;
		Kcp mKcp;
		readonly Stopwatch mClock = Stopwatch.StartNew();
		readonly byte[] mRecvBuffer = new byte[64 * 1024];
		XByteArray mRecvBA;
		StreamTool mRecvStream;

		public UdpSocket(Action<XByteArray> onRecv)
		{
			mOnRecv = onRecv;
		}

		public void SetUnReliableHandler(Action<byte[], int> handler)
		{
			mOnUnreliable = handler;
			if (mKcp != null)
				mKcp.OnUnreliable = handler;
		}

		/// <summary>
		/// Opens the datagram socket towards host:port for the conversation KCPConfig.Cov names.
		/// mtu and rto of 0 keep the defaults.
		/// </summary>
		public void Connect(string host, ushort port, int mtu, int rto)
		{
			IPAddress address;
			if (!IPAddress.TryParse(host, out address))
				address = Dns.GetHostAddresses(host)[0];
			mSocket = new Socket(address.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
			mSocket.Blocking = false;
			mSocket.Connect(new IPEndPoint(address, port));
			mKcp = new Kcp(KCPConfig.Cov, Output);
			mKcp.SetMtu(mtu);
			mKcp.SetRto(rto);
			mKcp.OnUnreliable = mOnUnreliable;
		}

		void Output(byte[] data, int size)
		{
			try
			{
				mSocket.Send(data, 0, size, SocketFlags.None);
			}
			catch (SocketException)
			{
				// Lost like any datagram; a reliable segment goes again after its rto.
			}
		}

		/// <summary>
		/// Queues the bytes of buffer (from 0 to DataSize) as one reliable message.
		/// </summary>
		public void Send(XByteArray buffer)
		{
			if (mKcp == null)
				return;
			mKcp.Send(buffer.GetBuffer(), 0, buffer.DataSize);
		}

		/// <summary>
		/// Sends the bytes of buffer (from 0 to DataSize) at once as one unreliable datagram.
		/// </summary>
		public void SendUnreliable(XByteArray buffer)
		{
			if (mKcp == null)
				return;
			mKcp.SendUnreliable(buffer.GetBuffer(), 0, buffer.DataSize);
		}

		/// <summary>
		/// Reads the datagrams that arrived, hands out whole messages, then sends acks, new and late segments.
		/// </summary>
		public void Update()
		{
			if (mSocket == null)
				return;
			while (true)
			{
				int n;
				try
				{
					if (mSocket.Available <= 0)
						break;
					n = mSocket.Receive(mRecvBuffer, 0, mRecvBuffer.Length, SocketFlags.None);
				}
				catch (SocketException)
				{
					break;
				}
				mKcp.Input(mRecvBuffer, n);
			}
			byte[] message;
			while ((message = mKcp.Recv()) != null)
			{
				if (mOnRecv == null)
					continue;
				if (mRecvBA == null)
				{
					mRecvBA = new XByteArray(message.Length);
					mRecvStream = new StreamTool(message.Length);
				}
				mRecvStream.Clear();
				mRecvStream.Out.Write(message, 0, message.Length);
				mRecvStream.Position = 0;
				mRecvBA.Clear();
				mRecvBA.CopyFrom(mRecvStream);
				mRecvBA.Position = 0;
				mOnRecv(mRecvBA);
			}
			mKcp.Update(mClock.ElapsedMilliseconds);
		}

		public void Dispose()
		{
			if (mSocket != null)
			{
				mSocket.Close();
				mSocket = null;
			}
			mKcp = null;
		}
	}
}
