// Stand-in for the KCP library's reliable-UDP protocol engine (KcpProject.v2): ordered, acknowledged, retransmitted messages plus unreliable ones, over any datagram output.
// Wire format, little-endian, one or more segments per datagram:
//   uint conv | byte cmd (1 data, 2 ack, 3 unreliable) | byte frg (fragments still to come) | uint sn | uint una (next sn the sender expects) | ushort len | len bytes
// A reliable message is cut into segments of at most (mtu - HEAD) bytes; the receiver acks each data segment and hands whole messages out in order.
using System;
using System.Collections.Generic;

namespace KcpProject.v2
{
	public class Kcp
	{
		public const int HEAD = 16;
		public const byte CMD_PUSH = 1;
		public const byte CMD_ACK = 2;
		public const byte CMD_UNRELIABLE = 3;
		const int DEFAULT_MTU = 1400;
		const int DEFAULT_RTO = 200;
		const int WINDOW = 256;

		class Segment
		{
			public uint sn;
			public byte frg;
			public byte[] data;
			public long resendAt;
			public int sends;
		}

		readonly uint mConv;
		readonly Action<byte[], int> mOutput;
		int mMtu = DEFAULT_MTU;
		int mRto = DEFAULT_RTO;

		uint mSndNext;
		uint mSndUna;
		uint mRcvNext;
		readonly Queue<Segment> mSndQueue = new Queue<Segment>();
		readonly List<Segment> mSndBuf = new List<Segment>();
		readonly Dictionary<uint, Segment> mRcvBuf = new Dictionary<uint, Segment>();
		readonly Queue<Segment> mRcvQueue = new Queue<Segment>();
		readonly List<uint> mAckList = new List<uint>();
		byte[] mBuffer;
		int mBufferLen;

		/// <summary>
		/// Called with each unreliable payload that Input reads.
		/// </summary>
		public Action<byte[], int> OnUnreliable;

		public Kcp(uint conv, Action<byte[], int> output)
		{
			mConv = conv;
			mOutput = output;
			mBuffer = new byte[mMtu];
		}

		public uint Conv
		{
			get { return mConv; }
		}

		/// <summary>
		/// Datagram size limit; 0 or less keeps the default.
		/// </summary>
		public void SetMtu(int mtu)
		{
			if (mtu <= HEAD)
				return;
			mMtu = mtu;
			mBuffer = new byte[mMtu];
		}

		/// <summary>
		/// Milliseconds before an unacknowledged segment is sent again; 0 or less keeps the default.
		/// </summary>
		public void SetRto(int rto)
		{
			if (rto > 0)
				mRto = rto;
		}

		/// <summary>
		/// Messages and segments not yet acknowledged.
		/// </summary>
		public int WaitSnd
		{
			get { return mSndQueue.Count + mSndBuf.Count; }
		}

		/// <summary>
		/// Queues one reliable message; Update sends it.
		/// </summary>
		public void Send(byte[] data, int offset, int size)
		{
			int piece = mMtu - HEAD;
			int count = size == 0 ? 1 : (size + piece - 1) / piece;
			if (count > 255)
				throw new ArgumentException("message too large for one KCP message: " + size);
			for (int i = 0; i < count; i++)
			{
				int len = Math.Min(piece, size - i * piece);
				Segment seg = new Segment();
				seg.frg = (byte)(count - 1 - i);
				seg.data = new byte[len];
				Buffer.BlockCopy(data, offset + i * piece, seg.data, 0, len);
				mSndQueue.Enqueue(seg);
			}
		}

		/// <summary>
		/// Sends one unreliable message at once, in its own datagram.
		/// </summary>
		public void SendUnreliable(byte[] data, int offset, int size)
		{
			byte[] packet = new byte[HEAD + size];
			WriteHead(packet, 0, CMD_UNRELIABLE, 0, 0, size);
			Buffer.BlockCopy(data, offset, packet, HEAD, size);
			mOutput(packet, packet.Length);
		}

		/// <summary>
		/// Reads one datagram. Returns false when it is not of this conversation or is malformed.
		/// </summary>
		public bool Input(byte[] data, int size)
		{
			int pos = 0;
			while (size - pos >= HEAD)
			{
				uint conv = BitConverter.ToUInt32(data, pos);
				byte cmd = data[pos + 4];
				byte frg = data[pos + 5];
				uint sn = BitConverter.ToUInt32(data, pos + 6);
				uint una = BitConverter.ToUInt32(data, pos + 10);
				int len = BitConverter.ToUInt16(data, pos + 14);
				pos += HEAD;
				if (conv != mConv || size - pos < len)
					return false;
				switch (cmd)
				{
					case CMD_PUSH:
						Acknowledged(una);
						mAckList.Add(sn);
						if (sn - mRcvNext < WINDOW && !mRcvBuf.ContainsKey(sn))
						{
							Segment seg = new Segment();
							seg.sn = sn;
							seg.frg = frg;
							seg.data = new byte[len];
							Buffer.BlockCopy(data, pos, seg.data, 0, len);
							mRcvBuf[sn] = seg;
							while (mRcvBuf.TryGetValue(mRcvNext, out seg))
							{
								mRcvBuf.Remove(mRcvNext);
								mRcvQueue.Enqueue(seg);
								mRcvNext++;
							}
						}
						break;
					case CMD_ACK:
						Acknowledged(una);
						for (int i = 0; i < mSndBuf.Count; i++)
						{
							if (mSndBuf[i].sn == sn)
							{
								mSndBuf.RemoveAt(i);
								break;
							}
						}
						break;
					case CMD_UNRELIABLE:
						if (OnUnreliable != null)
						{
							byte[] payload = new byte[len];
							Buffer.BlockCopy(data, pos, payload, 0, len);
							OnUnreliable(payload, len);
						}
						break;
					default:
						return false;
				}
				pos += len;
			}
			return true;
		}

		void Acknowledged(uint una)
		{
			while (mSndBuf.Count > 0 && (int)(una - mSndBuf[0].sn) > 0)
				mSndBuf.RemoveAt(0);
			if ((int)(una - mSndUna) > 0)
				mSndUna = una;
		}

		/// <summary>
		/// The next whole reliable message, or null when none is complete yet.
		/// </summary>
		public byte[] Recv()
		{
			if (mRcvQueue.Count == 0)
				return null;
			int count = 0;
			int total = 0;
			foreach (Segment seg in mRcvQueue)
			{
				count++;
				total += seg.data.Length;
				if (seg.frg == 0)
				{
					byte[] message = new byte[total];
					int pos = 0;
					for (int i = 0; i < count; i++)
					{
						Segment part = mRcvQueue.Dequeue();
						Buffer.BlockCopy(part.data, 0, message, pos, part.data.Length);
						pos += part.data.Length;
					}
					return message;
				}
			}
			return null;
		}

		/// <summary>
		/// Sends the acks owed, new segments within the window and the segments whose ack is late.
		/// nowMs is any steadily rising millisecond clock.
		/// </summary>
		public void Update(long nowMs)
		{
			mBufferLen = 0;
			for (int i = 0; i < mAckList.Count; i++)
				Put(CMD_ACK, 0, mAckList[i], null);
			mAckList.Clear();

			while (mSndQueue.Count > 0 && mSndBuf.Count < WINDOW)
			{
				Segment seg = mSndQueue.Dequeue();
				seg.sn = mSndNext++;
				seg.resendAt = nowMs;
				mSndBuf.Add(seg);
			}
			for (int i = 0; i < mSndBuf.Count; i++)
			{
				Segment seg = mSndBuf[i];
				if (nowMs < seg.resendAt)
					continue;
				seg.sends++;
				seg.resendAt = nowMs + mRto * Math.Min(seg.sends, 8);
				Put(CMD_PUSH, seg.frg, seg.sn, seg.data);
			}
			FlushBuffer();
		}

		void Put(byte cmd, byte frg, uint sn, byte[] data)
		{
			int len = data == null ? 0 : data.Length;
			if (mBufferLen + HEAD + len > mMtu)
				FlushBuffer();
			WriteHead(mBuffer, mBufferLen, cmd, frg, sn, len);
			mBufferLen += HEAD;
			if (len > 0)
			{
				Buffer.BlockCopy(data, 0, mBuffer, mBufferLen, len);
				mBufferLen += len;
			}
		}

		void FlushBuffer()
		{
			if (mBufferLen == 0)
				return;
			byte[] packet = new byte[mBufferLen];
			Buffer.BlockCopy(mBuffer, 0, packet, 0, mBufferLen);
			mBufferLen = 0;
			mOutput(packet, packet.Length);
		}

		void WriteHead(byte[] buf, int pos, byte cmd, byte frg, uint sn, int len)
		{
			WriteUInt(buf, pos, mConv);
			buf[pos + 4] = cmd;
			buf[pos + 5] = frg;
			WriteUInt(buf, pos + 6, sn);
			WriteUInt(buf, pos + 10, mRcvNext);
			buf[pos + 14] = (byte)len;
			buf[pos + 15] = (byte)(len >> 8);
		}

		static void WriteUInt(byte[] buf, int pos, uint v)
		{
			buf[pos] = (byte)v;
			buf[pos + 1] = (byte)(v >> 8);
			buf[pos + 2] = (byte)(v >> 16);
			buf[pos + 3] = (byte)(v >> 24);
		}
	}
}
