/// <summary>
/// Defines the server status and server command messages and the ServerStatusInfoList they carry,
/// all in the global namespace. WSServerStatusReq and SWServerStatusAck each hold a
/// ServerStatusInfoList, encoded as an int count followed by each ServerStatusInfo through its own
/// Write and Read. WSServerCommandReq carries a name and a command, and SWServerCommandAck adds a
/// result; both enums travel as single chars after the name. Each nested Factory registers with
/// ReaL.ProtocolBroker under "gi" with numbers 1 to 4, and CreateInstance and factoryObject depend
/// on that Init having run.
/// </summary>
public class ServerStatusInfoList
{
	public System.Collections.Generic.List<ServerStatusInfo> elementVector = new System.Collections.Generic.List<ServerStatusInfo>();

	public ServerStatusInfoList()
	{
		Init();
	}

	public void Init()
	{
		elementVector.Clear();
	}

	public void CopyFrom(ServerStatusInfoList arg)
	{
		// Clears, then clones each ServerStatusInfo into a new object through its CopyFrom, so no
		// element is shared with arg; x.CopyFrom(x) leaves x empty.
		Init();
		for( int i = 0 ; i < arg.elementVector.Count ; ++i )
		{
			ServerStatusInfo src_Element = arg.elementVector[i];
			ServerStatusInfo Element = new ServerStatusInfo();
			Element.CopyFrom(src_Element);
			elementVector.Add(Element);
		}
	}

	public bool Compare(ServerStatusInfoList arg)
	{
		// A count mismatch returns false at once; otherwise entries are compared by index with
		// ServerStatusInfo.Compare, so the same entries in another order compare unequal.
		if( elementVector.Count != arg.elementVector.Count )
		{
			return false;
		}
		bool retValue = true;
		
		int i = 0;
		for( i = 0 ; i < elementVector.Count ; ++i )
		{
			ServerStatusInfo thisElement = elementVector[i];
			ServerStatusInfo otherElement = arg.elementVector[i];
			retValue &= (thisElement.Compare(otherElement));
		}
		
		return retValue;
	}

	// marshallng start
	static public void Write( ReaL.Packet packet, ServerStatusInfoList arg )
	{
		// Layout is an int count, then each element as ServerStatusInfo.Write encodes it; three
		// servers give count 3 followed by three element blocks.
		ReaL.Protocol.Write( packet, arg.elementVector.Count );
		int i=0;
		for( i = 0 ; i < arg.elementVector.Count ; ++i )
		{
			ServerStatusInfo elem = arg.elementVector[i];
			ServerStatusInfo.Write( packet, elem );
		}
	}
	
	static public void Read( ReaL.Packet packet, ref ServerStatusInfoList arg )
	{
		int i =0;
		int size = 0;
		// Clears before reading, so only the packet's entries remain; a zero or negative count
		// yields an empty list.
		arg.elementVector.Clear();
		ReaL.Protocol.Read( packet, ref size );
		for( i = 0 ; i < size ; ++i )
		{
			// A fresh ServerStatusInfo per entry, filled in place by ServerStatusInfo.Read.
			ServerStatusInfo t = new ServerStatusInfo();
			ServerStatusInfo.Read( packet, ref t );
			arg.elementVector.Add(t);
		}
	}
	// marshalling end
}

[System.Serializable]
public class WSServerStatusReq : ReaL.Protocol
{
	public WSServerStatusReq()
	{
	}

	public static WSServerStatusReq CreateInstance()
	{
		// Needs WSServerStatusReq.Factory.Init to have run; otherwise Instance() is null and this
		// throws NullReferenceException.
		ReaL.ProtocolFactory factory = WSServerStatusReq.Factory.Instance();
		return (WSServerStatusReq)factory.getProtocol();
	}

	public override ReaL.Protocol Create()
	{
		System.Console.Write("ProtocolCreate");
		return new WSServerStatusReq();
	}

	public override string repository_id()
	{
		// Unlike the GI and IDL messages, this id has no namespace prefix; it must stay equal to
		// Factory.repository_id below.
		return "WSServerStatusReq";
	}

	public override void Init()
	{
		Init(this);
	}

	static public void Init(WSServerStatusReq self)
	{
		// Empties the list in place; the ServerStatusInfoList object itself is kept.
		self.m_Servers.Init();
	}

	public override ReaL.ProtocolFactory factoryObject()
	{
		return WSServerStatusReq.Factory.Instance();
	}

	public void CopyFrom(WSServerStatusReq arg)
	{
		// Deep copy through ServerStatusInfoList.CopyFrom, which empties this list before cloning
		// arg's entries.
		m_Servers.CopyFrom(arg.m_Servers);
	}

	public bool Compare(WSServerStatusReq arg)
	{
		bool retValue = true;

		retValue &= m_Servers.Compare(arg.m_Servers);

		return retValue;
	}

	public ServerStatusInfoList m_Servers = new ServerStatusInfoList();

	// marshalling start
	public override void WritePacket(ReaL.Packet packet)
	{
		// The base-protocol part goes first, then the list; ReadPacket reads only the list.
		ReaL.Protocol.Write(packet,(ReaL.Protocol)this);
		Write(packet, this);
	}

	public override void ReadPacket(ReaL.Packet packet)
	{
		WSServerStatusReq arg = this;
		Read(packet, ref arg );
	}

	static public void Write( ReaL.Packet packet, WSServerStatusReq arg )
	{
		ServerStatusInfoList.Write( packet, arg.m_Servers );
	}

	static public void Read( ReaL.Packet packet, ref WSServerStatusReq arg )
	{
		// The field goes by ref; ServerStatusInfoList.Read clears and refills the existing list.
		ServerStatusInfoList.Read( packet, ref arg.m_Servers );
	}
	// marshalling end
	public class Factory : ReaL.ProtocolFactory
	{

		static public void Init()
		{
			// Group "gi", number 1; the other messages in this group here take 2 to 4, and the GI
			// namespace messages take 5 to 8.
			selfInstance = (WSServerStatusReq.Factory)ReaL.ProtocolBroker.registProtocolFactory("gi", 1, new WSServerStatusReq.Factory() );
		}

		static public WSServerStatusReq.Factory Instance()
		{
			return selfInstance;
		}

		public static WSServerStatusReq.Factory selfInstance = null;
		public static long count = 0;

		public Factory() : base()
		{
		}

		public override string repository_id()
		{
			return "WSServerStatusReq";
		}

		public override ReaL.Protocol Create()
		{
			return new WSServerStatusReq();
		}
	}// end of Factory
}
[System.Serializable]
public class SWServerStatusAck : ReaL.Protocol
{
	public SWServerStatusAck()
	{
	}

	public static SWServerStatusAck CreateInstance()
	{
		ReaL.ProtocolFactory factory = SWServerStatusAck.Factory.Instance();
		return (SWServerStatusAck)factory.getProtocol();
	}

	public override ReaL.Protocol Create()
	{
		System.Console.Write("ProtocolCreate");
		return new SWServerStatusAck();
	}

	public override string repository_id()
	{
		// Same unprefixed form as WSServerStatusReq; it must match the Factory's id.
		return "SWServerStatusAck";
	}

	public override void Init()
	{
		Init(this);
	}

	static public void Init(SWServerStatusAck self)
	{
		self.m_Servers.Init();
	}

	public override ReaL.ProtocolFactory factoryObject()
	{
		return SWServerStatusAck.Factory.Instance();
	}

	public void CopyFrom(SWServerStatusAck arg)
	{
		m_Servers.CopyFrom(arg.m_Servers);
	}

	public bool Compare(SWServerStatusAck arg)
	{
		bool retValue = true;

		retValue &= m_Servers.Compare(arg.m_Servers);

		return retValue;
	}

	public ServerStatusInfoList m_Servers = new ServerStatusInfoList();

	// marshalling start
	public override void WritePacket(ReaL.Packet packet)
	{
		ReaL.Protocol.Write(packet,(ReaL.Protocol)this);
		Write(packet, this);
	}

	public override void ReadPacket(ReaL.Packet packet)
	{
		SWServerStatusAck arg = this;
		Read(packet, ref arg );
	}

	static public void Write( ReaL.Packet packet, SWServerStatusAck arg )
	{
		ServerStatusInfoList.Write( packet, arg.m_Servers );
	}

	static public void Read( ReaL.Packet packet, ref SWServerStatusAck arg )
	{
		ServerStatusInfoList.Read( packet, ref arg.m_Servers );
	}
	// marshalling end
	public class Factory : ReaL.ProtocolFactory
	{

		static public void Init()
		{
			// Group "gi", number 2.
			selfInstance = (SWServerStatusAck.Factory)ReaL.ProtocolBroker.registProtocolFactory("gi", 2, new SWServerStatusAck.Factory() );
		}

		static public SWServerStatusAck.Factory Instance()
		{
			return selfInstance;
		}

		public static SWServerStatusAck.Factory selfInstance = null;
		public static long count = 0;

		public Factory() : base()
		{
		}

		public override string repository_id()
		{
			return "SWServerStatusAck";
		}

		public override ReaL.Protocol Create()
		{
			return new SWServerStatusAck();
		}
	}// end of Factory
}
[System.Serializable]
public class WSServerCommandReq : ReaL.Protocol
{
	public WSServerCommandReq()
	{
	}

	public static WSServerCommandReq CreateInstance()
	{
		ReaL.ProtocolFactory factory = WSServerCommandReq.Factory.Instance();
		return (WSServerCommandReq)factory.getProtocol();
	}

	public override ReaL.Protocol Create()
	{
		System.Console.Write("ProtocolCreate");
		return new WSServerCommandReq();
	}

	public override string repository_id()
	{
		return "WSServerCommandReq";
	}

	public override void Init()
	{
		Init(this);
	}

	static public void Init(WSServerCommandReq self)
	{
		self.m_Name = string.Empty;
		// Defaults are an empty name and eSERVER_COMMAND_START.
		self.m_eCommand = eServerCommand.eSERVER_COMMAND_START;
	}

	public override ReaL.ProtocolFactory factoryObject()
	{
		return WSServerCommandReq.Factory.Instance();
	}

	public void CopyFrom(WSServerCommandReq arg)
	{
		m_Name = arg.m_Name;
		m_eCommand = arg.m_eCommand;
	}

	public bool Compare(WSServerCommandReq arg)
	{
		bool retValue = true;

		// &= keeps comparing after a mismatch, so both fields are always checked.
		retValue &= ( m_Name == arg.m_Name );
		retValue &= ( m_eCommand == arg.m_eCommand );

		return retValue;
	}

	public string m_Name = string.Empty;
	public eServerCommand m_eCommand;

	// marshalling start
	public override void WritePacket(ReaL.Packet packet)
	{
		ReaL.Protocol.Write(packet,(ReaL.Protocol)this);
		Write(packet, this);
	}

	public override void ReadPacket(ReaL.Packet packet)
	{
		WSServerCommandReq arg = this;
		Read(packet, ref arg );
	}

	static public void Write( ReaL.Packet packet, WSServerCommandReq arg )
	{
		// Wire order is name, then the command as one char; Read below must keep the same order.
		ReaL.Protocol.Write( packet, arg.m_Name );
		ReaL.Protocol.Write( packet, (char)arg.m_eCommand );
	}

	static public void Read( ReaL.Packet packet, ref WSServerCommandReq arg )
	{
		ReaL.Protocol.Read( packet, ref arg.m_Name );
		char eCommand__ = '\0';
		ReaL.Protocol.Read( packet, ref eCommand__ );
		// Casting a char to the enum never throws; a value with no named member is kept as is.
		arg.m_eCommand = (eServerCommand)eCommand__;
	}
	// marshalling end
	public class Factory : ReaL.ProtocolFactory
	{

		static public void Init()
		{
			// Group "gi", number 3.
			selfInstance = (WSServerCommandReq.Factory)ReaL.ProtocolBroker.registProtocolFactory("gi", 3, new WSServerCommandReq.Factory() );
		}

		static public WSServerCommandReq.Factory Instance()
		{
			return selfInstance;
		}

		public static WSServerCommandReq.Factory selfInstance = null;
		public static long count = 0;

		public Factory() : base()
		{
		}

		public override string repository_id()
		{
			return "WSServerCommandReq";
		}

		public override ReaL.Protocol Create()
		{
			return new WSServerCommandReq();
		}
	}// end of Factory
}
[System.Serializable]
public class SWServerCommandAck : ReaL.Protocol
{
	public SWServerCommandAck()
	{
	}

	public static SWServerCommandAck CreateInstance()
	{
		ReaL.ProtocolFactory factory = SWServerCommandAck.Factory.Instance();
		return (SWServerCommandAck)factory.getProtocol();
	}

	public override ReaL.Protocol Create()
	{
		System.Console.Write("ProtocolCreate");
		return new SWServerCommandAck();
	}

	public override string repository_id()
	{
		return "SWServerCommandAck";
	}

	public override void Init()
	{
		Init(this);
	}

	static public void Init(SWServerCommandAck self)
	{
		self.m_Name = string.Empty;
		self.m_eCommand = eServerCommand.eSERVER_COMMAND_START;
		// Result defaults to eSERVER_COMMAND_RESULT_NOT_REGISTERD.
		self.m_eResult = eServerCommandResult.eSERVER_COMMAND_RESULT_NOT_REGISTERD;
	}

	public override ReaL.ProtocolFactory factoryObject()
	{
		return SWServerCommandAck.Factory.Instance();
	}

	public void CopyFrom(SWServerCommandAck arg)
	{
		m_Name = arg.m_Name;
		m_eCommand = arg.m_eCommand;
		m_eResult = arg.m_eResult;
	}

	public bool Compare(SWServerCommandAck arg)
	{
		bool retValue = true;

		retValue &= ( m_Name == arg.m_Name );
		retValue &= ( m_eCommand == arg.m_eCommand );
		retValue &= ( m_eResult == arg.m_eResult );

		return retValue;
	}

	public string m_Name = string.Empty;
	public eServerCommand m_eCommand;
	public eServerCommandResult m_eResult;

	// marshalling start
	public override void WritePacket(ReaL.Packet packet)
	{
		ReaL.Protocol.Write(packet,(ReaL.Protocol)this);
		Write(packet, this);
	}

	public override void ReadPacket(ReaL.Packet packet)
	{
		SWServerCommandAck arg = this;
		Read(packet, ref arg );
	}

	static public void Write( ReaL.Packet packet, SWServerCommandAck arg )
	{
		// Wire order is name, command char, result char; Read below mirrors it field for field.
		ReaL.Protocol.Write( packet, arg.m_Name );
		ReaL.Protocol.Write( packet, (char)arg.m_eCommand );
		ReaL.Protocol.Write( packet, (char)arg.m_eResult );
	}

	static public void Read( ReaL.Packet packet, ref SWServerCommandAck arg )
	{
		ReaL.Protocol.Read( packet, ref arg.m_Name );
		char eCommand__ = '\0';
		ReaL.Protocol.Read( packet, ref eCommand__ );
		arg.m_eCommand = (eServerCommand)eCommand__;
		char eResult__ = '\0';
		ReaL.Protocol.Read( packet, ref eResult__ );
		// Same char-to-enum cast as the command: any char value is accepted without a check.
		arg.m_eResult = (eServerCommandResult)eResult__;
	}
	// marshalling end
	public class Factory : ReaL.ProtocolFactory
	{

		static public void Init()
		{
			// Group "gi", number 4.
			selfInstance = (SWServerCommandAck.Factory)ReaL.ProtocolBroker.registProtocolFactory("gi", 4, new SWServerCommandAck.Factory() );
		}

		static public SWServerCommandAck.Factory Instance()
		{
			return selfInstance;
		}

		public static SWServerCommandAck.Factory selfInstance = null;
		public static long count = 0;

		public Factory() : base()
		{
		}

		public override string repository_id()
		{
			return "SWServerCommandAck";
		}

		public override ReaL.Protocol Create()
		{
			return new SWServerCommandAck();
		}
	}// end of Factory
}
