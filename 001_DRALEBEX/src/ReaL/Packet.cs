/*
 * Frames a serialized message inside one byte buffer, and the same class serves for both sending
 * and receiving. The layout is three marker bytes at offsets 0–2, a 32-bit compressed size at 3
 * and a 32-bit data size at 7. The data field starts at 11 and is followed by a three-byte tail of
 * 1, 0xFE, 0xFF. A writer calls setValidPacketHeader, appends values with writeData, then calls
 * setValidPacket to fill in the sizes, optionally compress and stamp the tail. A reader loads raw
 * bytes with copyToBuffer, calls isValidPacket to locate the frame and decompress it in place,
 * then takes values with readData until getReadRemindSize reaches zero.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ReaL
{

	[Serializable]
	public class Packet
	{
		/// <summary>
		/// Largest frame setValidPacket accepts is 160 × 1024 = 163840 bytes, less a 100-byte
		/// margin.
		/// </summary>
		static int nMaxBufferSize = 160 * 1024;
		static Byte JS_PACKET_START1 = 0xFF;
		static Byte JS_PACKET_START2 = 0xFE;
		static Byte JS_PROTOCOL_VER = 0x01;
		static Byte JS_PACKET_END1 = 0xFE;
		static Byte JS_PACKET_END2 = 0xFF;
		
		/// <summary>
		/// packetEndPosition is the offset of the first tail byte, so a frame spans
		/// packetEndPosition + 3 - packetStartPosition bytes.
		/// </summary>
		int	packetStartPosition;
		int	packetEndPosition;
		
		ResizableByteArray buffer;
		
		/// <summary>
		/// These three fields hold buffer offsets of header fields, not their values; the values
		/// are read through GetCompressSize and GetDataSize.
		/// </summary>
		int	compressSize;
		int	dataSize;
		int	dataField;
		/// <summary>
		/// Both positions start at the data field; endOfDataField bounds reads and moves past the
		/// data only once a tail has been validated.
		/// </summary>
		int	readPosition;
		int	writePosition;
		int endOfDataField;
		/// <summary>
		/// Counts bytes loaded by copyToBuffer or appended by writeData; isValidPacketTail treats
		/// the frame as incomplete while its length exceeds this.
		/// </summary>
		int receivedSize;
	
		public Packet()
		{
			clear();
		}

		public Packet(ref Packet source)
		{
			clear();
		}

		//return packetSize
		public int isValidPacket()
		{
			// Throws when the header markers don't match; otherwise the result is the tail check,
			// which is 0 while the frame is incomplete or its tail markers differ.
			if (isValidPacketHeader() == false)
			{
				System.Console.WriteLine("isValidPacketHeader() == false ");
				throw new System.Exception();
			}
			return isValidPacketTail();
		}

		public bool isValidPacketHeader()
		{
			// Count is the backing array's length, not the loaded byte count, so with the default
			// 8192-byte array only the full three-byte check applies.
			if (this.buffer.Count == 1 && buffer[this.packetStartPosition] == JS_PACKET_START1)
			{
				return true;
			}
			if (this.buffer.Count == 2 && buffer[this.packetStartPosition] == JS_PACKET_START1 && buffer[this.packetStartPosition + 1] == JS_PACKET_START2)
			{
				return true;
			}
			if (this.buffer.Count >= 3 && buffer[this.packetStartPosition] == JS_PACKET_START1 && buffer[this.packetStartPosition + 1] == JS_PACKET_START2 && buffer[this.packetStartPosition + 2] == JS_PROTOCOL_VER)
			{
				return true;
			}
			return false;
		}

		public int isValidPacketTail()
		{
			// This compares the array length, not received bytes, against 15 (the data-size offset
			// 7 plus 8).
			if (this.buffer.Count <= this.dataSize + 8)
				return 0;

			int minReceived =0;
			// The frame ends after the compressed bytes when compression is used, otherwise after
			// the plain data; for example 20 uncompressed data bytes put the tail at 31 and make
			// the frame 34 bytes.
			if (this.GetCompressSize() > 0)
			{
				this.packetEndPosition = this.dataField + this.GetCompressSize();
				minReceived = this.packetEndPosition + 3;
				if (this.getPacketSize() > this.receivedSize)
					return 0;
			}
			else
			{
				this.packetEndPosition = this.dataField + this.GetDataSize();
				minReceived = this.packetEndPosition + 3;
				if (this.getPacketSize() > this.receivedSize)
					return 0;
			}

			// Only the last two tail bytes are compared; the end symbol at packetEndPosition is
			// not checked.
			if (buffer[this.packetEndPosition + 1] == JS_PACKET_END1 && buffer[this.packetEndPosition + 2] == JS_PACKET_END2)
			{
				/*압축 패킷이면 압축을 풀어라 */
				if (this.GetCompressSize() > 0)
				{
					// The recorded data size must lie in 1..163840 before the output array is
					// allocated.
					if (this.GetDataSize() <= 0 || this.GetDataSize() > nMaxBufferSize)
					{
						System.Console.WriteLine("decompress Failure");
						throw new System.Exception();
					}
					byte [] buff = new byte[this.GetCompressSize()];
					byte [] deBuff = new byte[this.GetDataSize()];
					Array.Copy((Array)this.buffer.ToArray(),this.dataField,(Array)buff,0,this.GetCompressSize());
					// lzf.decompress must produce exactly the recorded data size, otherwise the
					// frame is rejected with an exception.
					int deLzfSize = lzf.decompress(buff, this.GetCompressSize(), deBuff, this.GetDataSize());
					if (deLzfSize != this.GetDataSize())
					{
						System.Console.WriteLine("decompress Failure");
						throw new System.Exception();
					}

					// Decompressed bytes overwrite the data field in place so readData reads them
					// like an uncompressed frame; minReceived still holds the compressed frame
					// length, which is what the caller removes from its stream.
					this.buffer.Relpace(this.dataField, deBuff,deLzfSize);
					this.packetEndPosition = this.dataField+this.GetDataSize();
				}
				// Setting endOfDataField here is what opens the data field to readData.
				endOfDataField = dataField + getDataSize();

				return minReceived;
			}
			return 0;
		}
		
		public int getDataSize()
		{
			// Reads the same header field as GetDataSize; readData uses this one for its bounds.
			int ptrSize = this.dataSize;
			return BitConverter.ToInt32(buffer.ToArray(), ptrSize);
		}
		
		public int getPacketSize()
		{
			return this.packetEndPosition + 3 - this.packetStartPosition;
		}
		
		int getReceivedSize()
		{
			return this.receivedSize;
		}
		
		public int getReadRemindSize()
		{
			// Unread data bytes; stays 0 until isValidPacketTail succeeds because endOfDataField
			// equals the data field start until then.
			return (this.endOfDataField - this.readPosition);
		}
		
		public void clear()
		{
			// Init zeroes the backing array but keeps its current length, which may have grown
			// past 8192.
			this.packetStartPosition = 0;
			this.dataField = 11;
			this.compressSize = 3;
			this.dataSize = 7;
			this.readPosition = this.dataField;
			this.writePosition = this.dataField;
			this.endOfDataField = this.dataField;
			if (this.buffer == null)
				this.buffer = new ResizableByteArray();
			this.buffer.Init();
			this.receivedSize = 0;
		}
		
		public byte [] getPacketBuffer()
		{
			return this.buffer.ToArray();
		}
		
		public void setValidPacketHeader()
		{
			// Starting from clear rewinds the write position, so a reused packet begins empty;
			// both sizes are zero until setValidPacket fills them.
			this.clear();
			buffer[this.packetStartPosition] = JS_PACKET_START1;
			buffer[this.packetStartPosition + 1] = JS_PACKET_START2;
			buffer[this.packetStartPosition + 2] = JS_PROTOCOL_VER;
			buffer.Relpace(this.compressSize, BitConverter.GetBytes(0), 4);
			buffer.Relpace(this.dataSize, BitConverter.GetBytes(0), 4);
		}
		
		public bool setValidPacket(bool bCompress)
		{
			// Data size is everything written since the header; an empty body throws.
			SetDataSize( this.writePosition-this.dataField);
			if (this.GetDataSize() == 0)
			{
				System.Console.WriteLine("No Write PacketData... " );
				throw new System.Exception();
			}
			Byte endSymbol = 1;
			
			if (bCompress)
			{
				//데이터를 압축한다
					byte [] buff = new byte[this.GetDataSize()];
					// The output array has 1024 bytes spare because compressed output can be
					// larger than its input; the data field is then overwritten with realSize
					// compressed bytes and the tail follows them.
					byte [] outBuff = new byte[this.GetDataSize()+1024];
					Array.Copy((Array)this.buffer.ToArray(),this.dataField,(Array)buff,0,this.GetDataSize());
					int realSize = lzf.compress(buff,this.GetDataSize(),outBuff,this.GetDataSize()+1024);
					this.buffer.Relpace(this.dataField, outBuff,realSize);
					this.SetCompressSize( realSize);
					this.packetEndPosition = this.dataField + this.GetCompressSize();
				// A frame longer than 163740 bytes returns false with no tail written, though the
				// size fields stay set.
				if ( this.packetEndPosition - this.packetStartPosition > (nMaxBufferSize - 100))
				{
					return false;
				}
			}
			else
			{
				this.SetCompressSize(0);
				this.packetEndPosition = this.writePosition;
				if ( this.packetEndPosition - this.packetStartPosition > (nMaxBufferSize - 100))
				{
					return false;
				}
			}
			this.buffer[this.packetEndPosition] = endSymbol;
			this.buffer[this.packetEndPosition + 1] = JS_PACKET_END1;
			this.buffer[this.packetEndPosition + 2] = JS_PACKET_END2;
			return true;
		}

		public void copyToBuffer( List<byte> buff )
		{
			// Contents are replaced from offset 0; bytes past buff.Count keep what they held
			// before, and receivedSize becomes the loaded length.
			this.receivedSize = buff.Count;
			this.buffer.Relpace( 0, buff.ToArray(), buff.Count);
		}

		public bool isReadPosition()
		{
			// Throws unless no value has been read since clear.
			if (readPosition != dataField)
			{
				System.Console.WriteLine("not read buffer position... (Packet:%x) " , this);
				throw new System.Exception();
			}
			return true;
		}
		
		public void readData(out byte [] buffered, int size)
		{
			// A read must stay within both the recorded data size and endOfDataField; negative
			// sizes and overruns throw rather than return partial data.
			if (size < 0 ||
				 ( readPosition + size ) > ( dataField + getDataSize() ) || 
				 ( readPosition + size ) > endOfDataField )
			{
				System.Console.WriteLine("error readdata In Packet::readData( readPos:" + readPosition + ") ");
				System.Console.WriteLine("StackTrace: " );
				System.Console.WriteLine("error occured reading in buffer...");
				throw new System.Exception();
			}
			buffered = new byte[size];
			Array.Copy(this.buffer.ToArray(), this.readPosition, buffered, 0, size);
			this.readPosition += size;
		}
		
		public void writeData(byte [] buff, int size)
		{
			// The buffer grows as needed; receivedSize also advances, so a packet built by writing
			// counts as fully loaded.
			buffer.Relpace(this.writePosition ,buff,size);
			this.writePosition += size;
			this.receivedSize += size;
		}
		
		public int GetCompressSize()
		{
			int ptrSize = this.compressSize;
			return BitConverter.ToInt32(buffer.ToArray(), ptrSize);
		}

		public void SetCompressSize(int size)
		{
			int ptrSize = this.compressSize;
			// The four bytes are written in BitConverter's host byte order at offset 3.
			buffer.Relpace( ptrSize, BitConverter.GetBytes( size), 4 );
		}
		
		public int GetDataSize()
		{
			int ptrSize = this.dataSize;
			return BitConverter.ToInt32( buffer.ToArray(), ptrSize );
		}

		public void SetDataSize(int size)
		{
			int ptrSize = this.dataSize;
			buffer.Relpace( ptrSize, BitConverter.GetBytes(size), 4);
		}
	}
}
