using System;
using System.Text;

namespace DRALEBEX
{
	/// <summary>
	/// Received bytes in arrival order. The socket thread pushes at the end while the decoder reads
	/// from the front, so every member takes the lock.
	/// </summary>
	public class QueueBuffer : IDisposable
	{
		byte[] mData = new byte[64 * 1024];
		int mHead;
		int mTail;
		readonly byte[] mHeadBytes = new byte[16];

		public void Push(byte[] data, int offset, int count)
		{
			lock (this)
			{
				if (mData == null)
				{
					return;
				}
				if (mData.Length - mTail < count)
				{
					// Moves the unread bytes to the front, and grows when they still do not fit.
					int size = mTail - mHead;
					byte[] dst = mData.Length - size < count ? new byte[Math.Max(mData.Length * 2, size + count)] : mData;
					Buffer.BlockCopy(mData, mHead, dst, 0, size);
					mData = dst;
					mHead = 0;
					mTail = size;
				}
				Buffer.BlockCopy(data, offset, mData, mTail, count);
				mTail += count;
			}
		}

		/// <summary>
		/// True when at least size bytes wait to be read.
		/// </summary>
		public bool IsLonger(int size)
		{
			lock (this)
			{
				return mData != null && mTail - mHead >= size;
			}
		}

		/// <summary>
		/// Takes a match head off the front; the caller checked that HEAD_SIZE bytes are there.
		/// </summary>
		public void ReadHeadMatch(MatchCmdHead head, out ushort msgSize, out ushort cmd)
		{
			Read(mHeadBytes, MatchCmdHead.HEAD_SIZE);
			head.Decode(mHeadBytes);
			msgSize = (ushort)head.length;
			cmd = (ushort)head.cmd;
		}

		/// <summary>
		/// Takes a fast-channel packet head off the front; false when fewer than its bytes are there.
		/// </summary>
		public bool ReadPackHeadUDP(UdpMsgHead head)
		{
			if (!IsLonger(UdpMsgHead.SIZE))
			{
				return false;
			}
			Read(mHeadBytes, UdpMsgHead.SIZE);
			head.Decode(mHeadBytes);
			return true;
		}

		/// <summary>
		/// Moves count bytes from the front to st at its Position.
		/// </summary>
		public void WriteToStreamTool(StreamTool st, int count)
		{
			lock (this)
			{
				st.Buffer.Write(mData, mHead, count);
				mHead += count;
			}
		}

		/// <summary>
		/// Appends the first size unread bytes in hex without taking them.
		/// </summary>
		public void GetRawInfo(int size, StringBuilder sb)
		{
			lock (this)
			{
				for (int i = mHead; i < mTail && i < mHead + size; i++)
				{
					sb.Append(mData[i].ToString("x2")).Append(' ');
				}
			}
		}

		void Read(byte[] dst, int count)
		{
			lock (this)
			{
				Buffer.BlockCopy(mData, mHead, dst, 0, count);
				mHead += count;
			}
		}

		public void Dispose()
		{
			lock (this)
			{
				mData = null;
				mHead = 0;
				mTail = 0;
			}
		}
	}
}
