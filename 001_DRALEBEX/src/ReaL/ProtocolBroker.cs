/*
 * Process-wide registry that maps the hash of a file name to a list of message factories and uses
 * it to turn a received packet into a message object. Factories register at start-up. Decoding
 * reads the header, finds the factory by hash and list position, and lets it read the body.
 */
using System;
using System.Collections;

namespace ReaL
{

[Serializable]
public class ProtocolBroker
{
  private static ProtocolBroker selfInstance = new ProtocolBroker();
	/// <summary>
	/// Keys are boxed ulong hashes; a lookup must also pass a ulong, since a boxed uint of the same
	/// value is a different key.
	/// </summary>
	public Hashtable m_NamedContainer = new Hashtable();
	public ProtocolBroker()
	{
	}
	public static ProtocolBroker Instance()
	{
		return selfInstance;
	}
	
	/// <summary>
	/// The factory is appended, so lookup finds it by registration order under its file name, not
	/// by index; registering each file's factories in index order from 0 keeps the two equal. The
	/// name, index and hash stamped on the factory are what Protocol.Write puts in every header.
	/// </summary>
	public static ProtocolFactory registProtocolFactory(String filename, int index, ProtocolFactory factory)
	{
		String _FileName = filename;
		ulong HashValue = ProtocolBroker.PJWHash( _FileName );

		lock(selfInstance)
		{
			if (selfInstance.m_NamedContainer.ContainsKey( HashValue ) == false)
			{
				( ( Hashtable )selfInstance.m_NamedContainer )[ HashValue ] = new ArrayList();
			}
			ArrayList _ArrayList = (ArrayList)selfInstance.m_NamedContainer[ HashValue ];
			_ArrayList.Add( factory );
			factory.fileName = filename;
			factory.protocolIndex = index;
			factory.idl_hash = HashValue;
			return factory;
		}
	}

	public static Protocol createProtocol(Protocol protocol)
	{
		ProtocolFactory _ProtocolFactory = protocol.factoryObject();
		return _ProtocolFactory.getProtocol();
	}

	/// <summary>
	/// Each character shifts the hash left 4 bits and adds 13 times its code; when the top 4 bits
	/// become set they are folded into the low bits and cleared. For example "a" gives 1261 and
	/// "ab" gives 1261 × 16 + 1274 = 21450.
	/// </summary>
	public static UInt32 PJWHash(String str)
	{
	   UInt32 OutHash = 0;
	   System.UInt32 HighBits;
	   for(int i = 0;i < str.Length; i++)
	   {
		  char c = str[i];
		  OutHash = ( OutHash << 4 ) + ( c * 13u ) ;
		  UInt32 v = ( uint )OutHash & ( uint )0xF0000000;
		  if ( v != 0 )
		  {
			 HighBits = v;
			 OutHash = OutHash ^ ( System.UInt32 )( HighBits >> 24 );
			 OutHash = OutHash ^ ( System.UInt32 )( HighBits );
		  }
	   }
	   return OutHash ;
	}

	/// <summary>
	/// Reads the header in the order Protocol.Write(Packet, Protocol) wrote it; returns null for an
	/// unknown factory or a body that leaves bytes unread.
	/// </summary>
	public static Protocol createProtocol(Packet packet)
	{
		short nObjectIndex = 0;
		ulong hash_value = 0;
		Int64 tag = 0;
		Protocol.Read( packet, ref nObjectIndex );
		Protocol.Read( packet, ref tag );
		Protocol.Read( packet, ref hash_value );
		ProtocolFactory _ProtocolFactory = getProtocolFactory( nObjectIndex, hash_value );
		if( _ProtocolFactory == null )
		{
			return null;
		}
		Protocol protocol = _ProtocolFactory.ReadPacket( packet );
		if( protocol == null )
		{
			return null;
		}
		protocol.m_nTag = tag;
		return protocol;
	}

	
	public static ProtocolFactory getProtocolFactory(short nObjectIndex, ulong hash_value)
	{
		try
		{
			lock(selfInstance)
			{
				// An unknown hash yields null; a negative index or one past the list end throws,
				// and the catch turns that into null.
				ArrayList protocolArray =((ArrayList)selfInstance.m_NamedContainer[hash_value]);
				if (protocolArray != null)
				{
					return protocolArray[nObjectIndex] as ProtocolFactory;
				}
			}
		}catch(Exception e)
		{
			System.Console.WriteLine( e.ToString() );
			return null;
		}
		return null;
	}


}
}
