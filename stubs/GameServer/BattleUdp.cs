// Stand-in for the game's server: the battle channel, KCP over UDP on the match port + 1 (the client's KcpProject socket).
// The KCP conversation is the player's sid, one for each client socket. A message from the client is a 10-byte head (sid, cmd, frame_id, check_sum, length; 16 bits
// each, big-endian) and its payload: 101 asks for lost frames (pairs of first and last frame), 102 is a ping (sent back as it came),
// and any other command is an action for the next frame.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using KcpProject.v2;

namespace GameServer
{
	public class BattleUdp : IDisposable
	{
		public const int HEAD = 10;
		public const ushort GET_LOST_FRAME = 101;
		public const ushort PING = 102;

		class Peer
		{
			public Kcp Kcp;
			public EndPoint Address;
		}

		readonly Server mServer;
		readonly Socket mSocket;
		readonly Dictionary<uint, Peer> mPeers = new Dictionary<uint, Peer>();
		readonly Stopwatch mClock = Stopwatch.StartNew();
		readonly Timer mUpdate;
		volatile bool mStopped;

		public BattleUdp(Server server, int port)
		{
			mServer = server;
			mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
			mSocket.Bind(new IPEndPoint(IPAddress.Loopback, port));
			new Thread(Receive) { IsBackground = true, Name = "battle udp" }.Start();
			mUpdate = new Timer(Update, null, 10, 10);
		}

		/// <summary>
		/// A pack's 5-byte head (command, frame count, size; the counts 16 bits big-endian) and body.
		/// </summary>
		public static byte[] PackHead(byte cmd, int frames, byte[] body)
		{
			MemoryStream ms = new MemoryStream(5 + body.Length);
			BinaryWriter w = new BinaryWriter(ms);
			w.Write(cmd);
			w.Write(IPAddress.HostToNetworkOrder((short)frames));
			w.Write(IPAddress.HostToNetworkOrder((short)body.Length));
			w.Write(body);
			return ms.ToArray();
		}

		void Receive()
		{
			byte[] buffer = new byte[64 * 1024];
			while (!mStopped)
			{
				EndPoint from = new IPEndPoint(IPAddress.Any, 0);
				int n;
				try
				{
					n = mSocket.ReceiveFrom(buffer, ref from);
				}
				catch (Exception)
				{
					if (mStopped)
						return;
					continue;
				}
				if (n < Kcp.HEAD)
					continue;
				uint conv = BitConverter.ToUInt32(buffer, 0);
				lock (mServer.Gate)
				{
					// A client's new socket (the next battle, or the link made again after a drop) begins a new conversation:
					// its KCP counts from the start again.
					Peer p;
					if (!mPeers.TryGetValue(conv, out p) || !p.Address.Equals(from))
					{
						p = new Peer();
						Peer captured = p;
						p.Kcp = new Kcp(conv, (data, size) => Output(captured, data, size));
						p.Kcp.SetMtu(Match.KCP_MTU);
						p.Kcp.SetRto(Match.KCP_RTO);
						p.Kcp.OnUnreliable = (data, size) => Messages(conv, data, size);
						mPeers[conv] = p;
					}
					p.Address = from;
					p.Kcp.Input(buffer, n);
					byte[] message;
					while ((message = p.Kcp.Recv()) != null)
						Messages(conv, message, message.Length);
				}
			}
		}

		void Output(Peer p, byte[] data, int size)
		{
			try
			{
				mSocket.SendTo(data, 0, size, SocketFlags.None, p.Address);
			}
			catch (Exception)
			{
				// Lost like any datagram; KCP sends a reliable segment again.
			}
		}

		void Messages(uint conv, byte[] data, int size)
		{
			Account a = mServer.Accounts.BySid((ushort)conv);
			Match m = a != null ? a.Match : null;
			int pos = 0;
			while (size - pos >= HEAD)
			{
				ushort cmd = (ushort)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(data, pos + 2));
				int length = (ushort)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(data, pos + 8));
				pos += HEAD;
				if (size - pos < length)
					return;
				if (cmd == PING)
					Send(conv, PackHead((byte)PING, 0, Slice(data, pos, length)));
				else if (cmd == GET_LOST_FRAME && m != null)
				{
					for (int i = pos; i + 4 <= pos + length; i += 4)
					{
						int first = (ushort)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(data, i));
						int last = (ushort)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(data, i + 2));
						for (int f = first; f <= last; f += 50)
							Send(conv, m.Pack(f, Math.Min(last, f + 49)));
					}
				}
				else if (m != null && length > 0)
					m.AddAction(data, pos, length);
				pos += length;
			}
		}

		static byte[] Slice(byte[] data, int offset, int count)
		{
			byte[] b = new byte[count];
			Buffer.BlockCopy(data, offset, b, 0, count);
			return b;
		}

		/// <summary>
		/// Frames for the player of sid, once that player's battle channel is known.
		/// </summary>
		public void SendFrames(ushort sid, byte[] pack)
		{
			Send(sid, pack);
		}

		/// <summary>
		/// A pack goes as one reliable KCP message.
		/// </summary>
		void Send(uint conv, byte[] pack)
		{
			Peer p;
			if (mPeers.TryGetValue(conv, out p))
				p.Kcp.Send(pack, 0, pack.Length);
		}

		void Update(object state)
		{
			lock (mServer.Gate)
			{
				foreach (Peer p in mPeers.Values)
					p.Kcp.Update(mClock.ElapsedMilliseconds);
			}
		}

		public void Dispose()
		{
			mStopped = true;
			mUpdate.Dispose();
			mSocket.Close();
		}
	}
}
