/*
 * Registers the message factories and defines a message carrying one server's status and name.
 * gi_Init.Init must run before any CreateInstance call or decode, because each
 * Factory.selfInstance stays null until its Init registers it with ProtocolBroker.
 * ServerStatusInfo encodes its status as a single byte followed by a length-prefixed UTF-16 name.
 * Its nested Factory is what the broker uses to rebuild it from a packet.
 */
using System;
using ReaL;
public class gi_Init
{
	public gi_Init()
	{
	}
	/// <summary>
	/// Call order sets the list positions under each file-name hash, and getProtocolFactory looks
	/// factories up by those positions.
	/// </summary>
	public static void Init()
	{
		ServerStatusInfo.Factory.Init();
		WSServerStatusReq.Factory.Init();
		SWServerStatusAck.Factory.Init();
		WSServerCommandReq.Factory.Init();
		SWServerCommandAck.Factory.Init();
		GI.Property.Factory.Init();
		GI.GIAuthReq.Factory.Init();
		GI.IGAuthedAck.Factory.Init();
		GI.GIRegistNameNotify.Factory.Init();
	}
}

[Serializable]
public class ServerStatusInfo :Protocol 
{
	public eServerStatus m_eServerStatus;
	public String m_Name =System.String.Empty;

	/// <summary>
	/// Fails with a null reference if gi_Init.Init has not run yet.
	/// </summary>
	public static new ServerStatusInfo CreateInstance()
	{
		return (ServerStatusInfo)Factory.Instance().getProtocol();
	}

	public override Protocol Create()
	{
		System.Console.Write( "ProtocolCreate" );
		return new ServerStatusInfo();
	}


	public override String repository_id()
	{
		return "ServerStatusInfo";
	}

	public override void Init()
	{
		Init( this );
	}

	public static void Init( ServerStatusInfo self )
	{
		self.m_eServerStatus = eServerStatus.eSERVER_STATUS_NOT_REGISTERD;
		self.m_Name =System.String.Empty;
	}

	public override ProtocolFactory factoryObject()
	{
		return Factory.Instance();
	}

	public void CopyFrom( ServerStatusInfo arg )
	{
		m_eServerStatus = arg.m_eServerStatus;
		m_Name = arg.m_Name;
	}

	public bool Compare( ServerStatusInfo arg )
	{
		bool result = true;
		result &= ( m_eServerStatus == arg.m_eServerStatus ) ;
		result &= ( m_Name == arg.m_Name ) ;
		return result;
	}

	/// <summary>
	/// Writes the header first, then the body through the static Write overload, which writes the
	/// fields without a header.
	/// </summary>
	public override void WritePacket( Packet packet )
	{
		Protocol.Write( packet, ( Protocol )this );
		Write( packet, this );
	}

	public override void ReadPacket( Packet packet )
	{
		ServerStatusInfo arg = this;
		Read( packet, ref arg );
	}

	public static void Write( Packet packet, ServerStatusInfo arg )
	{
		// The status is narrowed to one byte through Char, so enum values above 255 would lose
		// their high bits.
		Write( packet, ( Char )arg.m_eServerStatus );
		Write( packet, arg.m_Name );
	}

	public static void Read( Packet packet, ref ServerStatusInfo arg )
	{
		// The status is read back through a Char and cast to the enum, mirroring the one-byte
		// write.
		Char temp_m_eServerStatus=(char)arg.m_eServerStatus;
		Packet receive = packet;
		Read( receive, ref temp_m_eServerStatus);
		arg.m_eServerStatus = (eServerStatus)temp_m_eServerStatus;
		Read( receive, ref arg.m_Name);
	}

public class Factory : ProtocolFactory
{
	public static Factory selfInstance = null;
	public static long count = 0;
	public Factory()
	{
	}

	public static void Init()
	{
		// Registered under the file name "gi" as index 0; lookups at index 0 resolve to it only
		// while it is the first factory registered under that name.
		selfInstance = (Factory)ProtocolBroker.registProtocolFactory( "gi", 0, new Factory() );
	}

	public static Factory Instance()
	{
		return selfInstance;
	}

	public override String repository_id()
	{
		return "ServerStatusInfo";
	}

	public override Protocol Create()
	{
		return new ServerStatusInfo();
	}
}
}
