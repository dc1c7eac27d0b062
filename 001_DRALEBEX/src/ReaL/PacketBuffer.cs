/*
 * Collects bytes received from a stream and cuts complete frames off the front one at a time,
 * resynchronising on the header markers when junk precedes them. Both public operations that touch
 * the byte list lock the instance.
 */
using System;
using System.Collections.Generic;
using DRALEBEX;

namespace ReaL
{
[Serializable]
public class PacketBuffer
{
	List<byte> _Buffer = new List<byte>();

	public PacketBuffer()
	{
	}

	public void Init()
	{
		_Buffer.Clear();
	}

	public bool addBuffer( byte [] pBuff, int size)
	{
		lock( this )
		{
			// Array.Resize gives the local reference a copy of exactly size bytes, so only the
			// received part is appended and the caller's array is untouched.
			Array.Resize( ref pBuff, size );
			_Buffer.AddRangeNoAlloc(pBuff);
		}
		return true;
	}

	public bool readPacket( ref Packet readPacket)
	{
		lock(this)
		{
			if (_Buffer.Count == 0)
				return false;
			
			int totalErrorSize =0;

			readPacket.clear();

			List<byte> tempBuffer = new List<byte>();
			tempBuffer.AddRangeNoAlloc( _Buffer );

			readPacket.copyToBuffer(tempBuffer);

			// Drops one leading byte at a time until the header matches, reloading the packet
			// after each drop; the dropped count is added when bytes are finally removed from
			// _Buffer.
			while( tempBuffer.Count > 0 )
			{
				try
				{
					if (readPacket.isValidPacketHeader())
						break;
					else
					{
						tempBuffer.RemoveAt(0);
						totalErrorSize++;
					}
				}
				catch (System.Exception sx)
				{
					System.Console.WriteLine(sx);
					break;
				}
				readPacket.copyToBuffer(tempBuffer);
			}
			
			if (totalErrorSize > 0)
				System.Console.WriteLine("[ERROR] ReaL::PacketBuffer::readPacket() = "+ totalErrorSize +" size passed... ");
			
			// When no header is found, the skipped bytes stay in _Buffer for the next call.
			if (tempBuffer.Count == 0)
				return false;
			
			// An exception from isValidPacket propagates to the caller instead of returning false.
			int check = readPacket.isValidPacket();

			if (check > 0)
			{
					_Buffer.RemoveRange(0,check+totalErrorSize);
					return true;
			}
			
			// The header matched and enough bytes arrived for the frame, but its tail markers
			// differ, so that many bytes are discarded to move past it.
			if (tempBuffer.Count >= readPacket.getPacketSize())
			{
				check = 	readPacket.getPacketSize();
				_Buffer.RemoveRange(0, check+totalErrorSize);
				System.Console.WriteLine("tail different passed size:"+check);
			}
		}
		return false;
	}
}
}
