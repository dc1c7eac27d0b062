/*
 * Base type of every message, plus the static serializers that move primitive values into and out
 * of a Packet's data field. Each value is written with writeData in BitConverter's host byte order
 * and read back with readData at the same width. A Write overload and its matching Read must agree
 * on width or every later field shifts. Write(Packet, Protocol) starts the frame and writes the
 * 18-byte message header that ProtocolBroker.createProtocol parses.
 */
using System;
using System.Text;

namespace ReaL
{
[Serializable]
public abstract class Protocol
{
	/// <summary>
	/// Tag written into each header and restored onto the decoded message.
	/// </summary>
	public Int64 m_nTag;
	
	public abstract Protocol Create();
	public abstract String repository_id();
	public abstract void Init();
	public abstract ProtocolFactory factoryObject();
	public abstract void WritePacket(Packet packet );
	public abstract void ReadPacket(Packet packet );
	protected Protocol()
	{
	}

	/// <summary>
	/// Returns null here; message classes hide it with their own typed version.
	/// </summary>
	public static Protocol CreateInstance()
	{
		return null;
	}

	/// <summary>
	/// Resets the packet through setValidPacketHeader, so it must be the first write of a message;
	/// the header is a 2-byte factory index, an 8-byte tag and an 8-byte file-name hash, 18 bytes
	/// in all.
	/// </summary>
	public static void Write( Packet packet, Protocol arg )
	{
		ProtocolFactory _ProtocolFactory = arg.factoryObject();
		packet.setValidPacketHeader();
		Write( packet, ( Int16 )_ProtocolFactory.protocolIndex );
		Write( packet, arg.m_nTag );
		Write( packet, _ProtocolFactory.idl_hash );
	}
	
	/// <summary>
	/// A bool takes one byte, 0 or 1.
	/// </summary>
	public static void Write( Packet packet, bool arg )
	{
		bool tempYesValue = true;
		int  size = sizeof(bool);
		byte [] buffer = new byte[size];
	
	if (arg == false)
	{
		buffer[0] =  0;
	}else if (arg == tempYesValue)
	{
		buffer[0] =  1;
	}
		packet.writeData(buffer, size);
	}

	/// <summary>
	/// Only the low 8 bits of the char are kept: 'A' (65) becomes the byte 65, and any code above
	/// 255 loses its high byte.
	/// </summary>
	public static void Write( Packet packet, Char arg )
	{
		int  size = 1;
		byte [] buffer = new byte[size];
		        buffer[0] =  (byte)arg;
		packet.writeData(buffer, size);
	}

	public static void Write( Packet packet, byte arg )
	{
		// The value is widened to two bytes and only the first is written, which holds the value
		// on little-endian hosts.
		byte [] buffer = BitConverter.GetBytes( (Int16)arg );
		packet.writeData( buffer, 1 );
	}
	
	public static void Write( Packet packet, Int16 arg )
	{
		byte [] buffer = BitConverter.GetBytes( arg );
		packet.writeData( buffer, 2 );
	}
	
	public static void Write( Packet packet, UInt16 arg )
	{
		byte [] buffer = BitConverter.GetBytes( arg );
		packet.writeData( buffer, 2 );
	}

	public static void Write( Packet packet, Int32 arg )
	{
		byte [] buffer = BitConverter.GetBytes( arg );
		packet.writeData( buffer, 4 );
	}
	
	public static void Write( Packet packet, UInt32 arg )
	{
		byte [] buffer = BitConverter.GetBytes( arg );
		packet.writeData( buffer, 4 );
	}
	
	public static void Write( Packet packet, float arg )
	{
		byte [] buffer = BitConverter.GetBytes( arg );
		packet.writeData( buffer, 4 );
	}
	
	public static void Write( Packet packet, double arg )
	{
		byte [] buffer = BitConverter.GetBytes( arg );
		packet.writeData( buffer, 8 );
	}
	
	public static void Write( Packet packet, Int64 arg )
	{
		byte [] buffer = BitConverter.GetBytes( arg );
		packet.writeData( buffer, 8 );
	}
	
	public static void Write( Packet packet, UInt64 arg )
	{
		byte [] buffer = BitConverter.GetBytes( arg );
		packet.writeData( buffer, 8 );
	}
	
	/// <summary>
	/// Strings are written as UTF-16 little-endian with a 32-bit byte count first, so "ab" becomes
	/// 4 followed by 4 bytes.
	/// </summary>
	public static void Write( Packet packet, String arg )
	{
		System.Text.UnicodeEncoding encoding = new System.Text.UnicodeEncoding();
		byte [] buff = encoding.GetBytes(arg);
		Write( packet, buff.GetLength(0) );
		packet.writeData( buff, buff.GetLength(0) );
	}


	/// <summary>
	/// Raw bytes with no length prefix; the reader must know the length in advance.
	/// </summary>
	public static void Write( Packet packet, byte [] arg )
	{
		packet.writeData( arg, arg.GetLength(0) );
	}
	
	/// <summary>
	/// Reads as many bytes as the passed array holds, then replaces it with a new array of the
	/// bytes read.
	/// </summary>
	public static void Read( Packet packet, ref byte [] bytes )
	{
		packet.readData( out bytes, bytes.GetLength(0));
	}

	public static void Read( Packet packet, ref bool arg )
	{
		byte [] buffer;
		int size = sizeof(bool);
		packet.readData( out buffer, size );
		// Any nonzero byte reads as true.
		arg = BitConverter.ToBoolean( buffer, 0 );
	}

	public static void Read( Packet packet, ref Char arg )
	{
		byte [] buffer;
		int size = 1;
		packet.readData( out buffer, size );
		arg = ( Char )buffer[0];
	}

	public static void Read( Packet packet, ref byte arg )
	{
		byte [] buffer;
		int size = 1;
		packet.readData( out buffer, size );
		arg = buffer[0];
	}

	public static void Read( Packet packet, ref Int32 arg )
	{
		byte [] buffer;
		int size = sizeof(Int32);
		packet.readData( out buffer, size );
		arg = BitConverter.ToInt32( buffer, 0 );
	}
	
	public static void Read( Packet packet, ref UInt32 arg )
	{
		byte [] buffer;
		int size = sizeof(UInt32);
		packet.readData( out buffer, size );
		arg = BitConverter.ToUInt32( buffer, 0 );
	}

	public static void Read( Packet packet, ref Int16 arg )
	{
		byte [] buffer;
		int size = sizeof(Int16);
		packet.readData( out buffer, size );
		arg = BitConverter.ToInt16( buffer, 0 );
	}
	
	public static void Read( Packet packet, ref UInt16 arg )
	{
		byte [] buffer;
		int size = sizeof(UInt16);
		packet.readData( out buffer, size );
		arg = BitConverter.ToUInt16( buffer, 0 );
	}
	
	public static void Read( Packet packet, ref float arg )
	{
		byte [] buffer;
		int size = sizeof(Single);
		packet.readData( out buffer, size );
		arg = BitConverter.ToSingle( buffer, 0 );
	}
	
	public static void Read( Packet packet, ref double arg )
	{
		byte [] buffer;
		int size = sizeof(Double);
		packet.readData( out buffer, size );
		arg = BitConverter.ToDouble( buffer, 0 );
	}
	
	public static void Read( Packet packet, ref Int64 arg )
	{
		byte [] buffer;
		int size = sizeof(Int64);
		packet.readData( out buffer, size );
		arg = BitConverter.ToInt64( buffer, 0 );
	}
	
	public static void Read( Packet packet, ref UInt64 arg )
	{
		byte [] buffer;
		int size = sizeof(UInt64);
		packet.readData( out buffer, size );
		arg = BitConverter.ToUInt64( buffer, 0 );
	}
	
	public static void Read( Packet packet, ref String arg )
	{
		System.Text.UnicodeEncoding encoding = new System.Text.UnicodeEncoding();
        byte[] buff ;
        int size = 0;
        // Reads the byte count written by Write(Packet, String), then decodes exactly that many
        // bytes.
        Protocol.Read(packet, ref size);

        packet.readData(out buff, size);
        arg = encoding.GetString(buff);
	}
}
}
