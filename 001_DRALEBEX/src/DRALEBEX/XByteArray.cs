using System;
using System.Text;

namespace DRALEBEX
{
	/// <summary>
	/// A growing byte buffer shared by reference count: DataSize bytes are held from index 0, and
	/// Position is where the next copy reads or writes.
	/// </summary>
	public class XByteArray
	{
		public readonly ComRef Ref = new ComRef(null);

		byte[] mData;
		int mDataSize;
		int mPosition;

		public XByteArray(int capacity)
		{
			mData = new byte[capacity > 0 ? capacity : 16];
		}

		public int Position
		{
			get { return mPosition; }
			set { mPosition = value; }
		}

		public int DataSize
		{
			get { return mDataSize; }
		}

		/// <summary>
		/// The buffer itself, longer than DataSize when it has room to spare.
		/// </summary>
		public byte[] GetBuffer()
		{
			return mData;
		}

		public void Clear()
		{
			mDataSize = 0;
			mPosition = 0;
		}

		/// <summary>
		/// Appends the bytes of st from its Position to its end at Position.
		/// </summary>
		public void CopyFrom(StreamTool st)
		{
			int count = st.BytesAvaliable;
			if (mData.Length < mPosition + count)
			{
				Array.Resize(ref mData, Math.Max(mData.Length * 2, mPosition + count));
			}
			int n = st.Buffer.Read(mData, mPosition, count);
			mPosition += n;
			if (mPosition > mDataSize)
			{
				mDataSize = mPosition;
			}
		}

		/// <summary>
		/// Writes the bytes from Position to DataSize into st at its Position.
		/// </summary>
		public void CopyTo(StreamTool st)
		{
			if (mDataSize > mPosition)
			{
				st.Buffer.Write(mData, mPosition, mDataSize - mPosition);
				mPosition = mDataSize;
			}
		}

		/// <summary>
		/// The first size bytes of data in hex, space separated.
		/// </summary>
		public static string PrintRawData(byte[] data, int size)
		{
			StringBuilder sb = new StringBuilder(size * 3);
			for (int i = 0; i < size && i < data.Length; i++)
			{
				sb.Append(data[i].ToString("x2")).Append(' ');
			}
			return sb.ToString();
		}
	}
}
