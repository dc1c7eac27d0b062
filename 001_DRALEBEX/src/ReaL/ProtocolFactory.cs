/*
 * Creates and decodes instances of one message type; ProtocolBroker fills its three public fields
 * at registration.
 */
using System;

namespace ReaL
{
[Serializable]
public abstract class ProtocolFactory
{
	public int protocolIndex;
	public String fileName;
	public ulong idl_hash;
	public abstract Protocol Create();
	public abstract String repository_id();
	protected ProtocolFactory()
	{
	}

	public Protocol getProtocol()
	{
		Protocol result = Create();
		result.Init();
		return result;
	}

	public Protocol ReadPacket( Packet packet )
	{
		Protocol result = getProtocol();
		result.ReadPacket( packet );
		// A body that leaves unread bytes in the data field is rejected with null, so a mismatched
		// layout is not accepted.
		if (packet.getReadRemindSize() > 0)
		{
			return null;
		}
			
		return result;
	}
}
}
