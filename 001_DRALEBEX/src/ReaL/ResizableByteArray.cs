/*
 * Byte array that starts at 8192 bytes and grows when writes reach past its end; nothing here
 * shrinks it.
 */
using System;

namespace ReaL
{
[Serializable]
public class ResizableByteArray
{
	public byte [] _ByteList;
	
	public ResizableByteArray()
	{
		_ByteList = new byte[8192];
	}
	
	public byte this[int index]
	{
		get
		{
			// Reads past the end throw; only writes grow the array.
			return _ByteList[index];
		}
		set
		{
			if ( _ByteList.GetLength(0) <= index )
			{
				Array.Resize( ref _ByteList, index + 1 );
			}
			_ByteList[index] = value;
		}
	}

	public int Count
	{
		get
		{
			// Length of the storage, not the number of bytes in use.
			return _ByteList.GetLength(0);
		}
	}
	
	public byte[] ToArray()
	{
		// Returns the live array, so callers see later writes; growth swaps in a new array that
		// earlier callers do not see.
		return _ByteList;
	}

	public bool Relpace(int index, byte [] data, int size)
	{
		// Grows to exactly index + size before copying.
		if ( _ByteList.GetLength(0) <= index + size )
		{
			Array.Resize( ref _ByteList, index+size );
		}
		Array.Copy(data, 0, this._ByteList, index, size );
		return true;
	}

	public void Init()
	{
		Array.Clear(_ByteList, 0, _ByteList.Length);
	}
}
}
