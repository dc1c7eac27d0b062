/*
 * Defines the "gi" group records and messages and how each is encoded to and decoded from a
 * ReaL.Packet: Property holds three strings, Properties is an ordered list of them, GIAuthReq
 * carries three server strings, and IGAuthedAck and GIRegistNameNotify each carry a Properties.
 * Each message class pairs with a nested Factory whose static Init registers a new factory with
 * ReaL.ProtocolBroker under "gi" and a fixed number and stores the returned object in
 * selfInstance. CreateInstance and factoryObject read that field, so Factory.Init must run first.
 * Encoding runs WritePacket, then the base-protocol part, then the static Write, which writes
 * fields in declaration order. Decoding runs ReadPacket into the static Read in that same order.
 */
namespace GI {
[System.Serializable]
public class Property : ReaL.Protocol
{
	public Property()
	{
	}

	/// <summary>
	/// Depends on Factory.Init having stored the singleton; before that Instance() returns null and
	/// the getProtocol call throws NullReferenceException. The result is cast, so the factory must
	/// hand back a Property.
	/// </summary>
	public static Property CreateInstance()
	{
		ReaL.ProtocolFactory factory = Property.Factory.Instance();
		return (Property)factory.getProtocol();
	}

	/// <summary>
	/// Writes a console marker with no newline, then returns a fresh instance with empty strings;
	/// Factory.Create below returns the same kind of object without the marker.
	/// </summary>
	public override ReaL.Protocol Create()
	{
		System.Console.Write("ProtocolCreate");
		return new Property();
	}

	/// <summary>
	/// idlbase_Parser-style parsers switch on this string, so it must stay equal to
	/// Factory.repository_id below.
	/// </summary>
	public override string repository_id()
	{
		return "GI.Property";
	}

	public override void Init()
	{
		Init(this);
	}

	static public void Init(Property self)
	{
		// Resets to empty strings rather than null, matching the field initializers.
		self.m_section = string.Empty;
		self.m_key = string.Empty;
		self.m_value = string.Empty;
	}

	public override ReaL.ProtocolFactory factoryObject()
	{
		return Property.Factory.Instance();
	}

	/// <summary>
	/// Field-by-field copy; strings are immutable, so sharing the references behaves like a deep
	/// copy.
	/// </summary>
	public void CopyFrom(Property arg)
	{
		m_section = arg.m_section;
		m_key = arg.m_key;
		m_value = arg.m_value;
	}

	public bool Compare(Property arg)
	{
		// &= instead of && means every field is compared even after a mismatch; string == compares
		// contents ordinally, so "a" and "A" differ.
		bool retValue = true;

		retValue &= ( m_section == arg.m_section );
		retValue &= ( m_key == arg.m_key );
		retValue &= ( m_value == arg.m_value );

		return retValue;
	}

	public string m_section = string.Empty;
	public string m_key = string.Empty;
	public string m_value = string.Empty;

	// marshalling start
	public override void WritePacket(ReaL.Packet packet)
	{
		// The base-protocol part goes first, then the three strings; ReadPacket below reads only
		// the three strings and does not consume that base part.
		ReaL.Protocol.Write(packet,(ReaL.Protocol)this);
		Write(packet, this);
	}

	public override void ReadPacket(ReaL.Packet packet)
	{
		// The ref local lets the static Read fill this instance's own fields; Read never replaces
		// arg itself.
		Property arg = this;
		Read(packet, ref arg );
	}

	static public void Write( ReaL.Packet packet, Property arg )
	{
		// Wire order is section, key, value; Read must use the same order or values land in the
		// wrong fields.
		ReaL.Protocol.Write( packet, arg.m_section );
		ReaL.Protocol.Write( packet, arg.m_key );
		ReaL.Protocol.Write( packet, arg.m_value );
	}

	static public void Read( ReaL.Packet packet, ref Property arg )
	{
		// Fills the object passed in, so arg must be non-null because its fields are the ref
		// targets.
		ReaL.Protocol.Read( packet, ref arg.m_section );
		ReaL.Protocol.Read( packet, ref arg.m_key );
		ReaL.Protocol.Read( packet, ref arg.m_value );
	}
	// marshalling end
	public class Factory : ReaL.ProtocolFactory
	{

		static public void Init()
		{
			// Registers under group "gi", number 5, and keeps the broker's returned factory, cast
			// back to this type, as the singleton. In the shown code the "gi" messages use numbers
			// 1 to 8, one each.
			selfInstance = (Property.Factory)ReaL.ProtocolBroker.registProtocolFactory("gi", 5, new Property.Factory() );
		}

		static public Property.Factory Instance()
		{
			return selfInstance;
		}

		public static Property.Factory selfInstance = null;
		public static long count = 0;

		public Factory() : base()
		{
		}

		public override string repository_id()
		{
			return "GI.Property";
		}

		public override ReaL.Protocol Create()
		{
			return new Property();
		}
	}// end of Factory
}
}
namespace GI {
/// <summary>
/// Ordered list of Property records with deep copy, order-sensitive comparison and count-prefixed
/// encoding. It is not a Protocol, so it travels only inside a message.
/// </summary>
public class Properties
{
	public System.Collections.Generic.List<Property> elementVector = new System.Collections.Generic.List<Property>();

	public Properties()
	{
		Init();
	}

	public void Init()
	{
		elementVector.Clear();
	}

	public void CopyFrom(Properties arg)
	{
		// Clears first, then clones each element into a new Property so the two lists share no
		// Property objects; x.CopyFrom(x) leaves x empty because Init empties the list the loop
		// then reads.
		Init();
		for( int i = 0 ; i < arg.elementVector.Count ; ++i )
		{
			Property src_Element = arg.elementVector[i];
			Property Element = new Property();
			Element.CopyFrom(src_Element);
			elementVector.Add(Element);
		}
	}

	public bool Compare(Properties arg)
	{
		// Lists of different length are unequal at once; otherwise elements are compared by index,
		// so [A,B] against [B,A] is false even with the same members.
		if( elementVector.Count != arg.elementVector.Count )
		{
			return false;
		}
		bool retValue = true;
		
		int i = 0;
		for( i = 0 ; i < elementVector.Count ; ++i )
		{
			Property thisElement = elementVector[i];
			Property otherElement = arg.elementVector[i];
			retValue &= (thisElement.Compare(otherElement));
		}
		
		return retValue;
	}

	// marshallng start
	static public void Write( ReaL.Packet packet, Properties arg )
	{
		// Layout is an int count followed by each element's three strings; two properties give
		// count 2 and then six strings.
		ReaL.Protocol.Write( packet, arg.elementVector.Count );
		int i=0;
		for( i = 0 ; i < arg.elementVector.Count ; ++i )
		{
			Property elem = arg.elementVector[i];
			Property.Write( packet, elem );
		}
	}
	
	static public void Read( ReaL.Packet packet, ref Properties arg )
	{
		int i =0;
		int size = 0;
		// Clears before reading so the list holds only what this packet carries; a count of zero
		// or below leaves it empty because the loop body never runs.
		arg.elementVector.Clear();
		ReaL.Protocol.Read( packet, ref size );
		for( i = 0 ; i < size ; ++i )
		{
			Property t = new Property();
			// Each entry is a new Property that Read fills in place through the ref.
			Property.Read( packet, ref t );
			arg.elementVector.Add(t);
		}
	}
	// marshalling end
}
}
namespace GI {
[System.Serializable]
public class GIAuthReq : ReaL.Protocol
{
	public GIAuthReq()
	{
	}

	public static GIAuthReq CreateInstance()
	{
		ReaL.ProtocolFactory factory = GIAuthReq.Factory.Instance();
		return (GIAuthReq)factory.getProtocol();
	}

	public override ReaL.Protocol Create()
	{
		System.Console.Write("ProtocolCreate");
		return new GIAuthReq();
	}

	public override string repository_id()
	{
		return "GI.GIAuthReq";
	}

	public override void Init()
	{
		Init(this);
	}

	static public void Init(GIAuthReq self)
	{
		// Resets the three server strings to empty, matching the field initializers.
		self.m_ServerType = string.Empty;
		self.m_ServerServiceName = string.Empty;
		self.m_ServerLocal = string.Empty;
	}

	public override ReaL.ProtocolFactory factoryObject()
	{
		return GIAuthReq.Factory.Instance();
	}

	public void CopyFrom(GIAuthReq arg)
	{
		m_ServerType = arg.m_ServerType;
		m_ServerServiceName = arg.m_ServerServiceName;
		m_ServerLocal = arg.m_ServerLocal;
	}

	public bool Compare(GIAuthReq arg)
	{
		bool retValue = true;

		retValue &= ( m_ServerType == arg.m_ServerType );
		retValue &= ( m_ServerServiceName == arg.m_ServerServiceName );
		retValue &= ( m_ServerLocal == arg.m_ServerLocal );

		return retValue;
	}

	public string m_ServerType = string.Empty;
	public string m_ServerServiceName = string.Empty;
	public string m_ServerLocal = string.Empty;

	// marshalling start
	public override void WritePacket(ReaL.Packet packet)
	{
		ReaL.Protocol.Write(packet,(ReaL.Protocol)this);
		Write(packet, this);
	}

	public override void ReadPacket(ReaL.Packet packet)
	{
		GIAuthReq arg = this;
		Read(packet, ref arg );
	}

	static public void Write( ReaL.Packet packet, GIAuthReq arg )
	{
		// Wire order is type, service name, local; Read below mirrors it.
		ReaL.Protocol.Write( packet, arg.m_ServerType );
		ReaL.Protocol.Write( packet, arg.m_ServerServiceName );
		ReaL.Protocol.Write( packet, arg.m_ServerLocal );
	}

	static public void Read( ReaL.Packet packet, ref GIAuthReq arg )
	{
		ReaL.Protocol.Read( packet, ref arg.m_ServerType );
		ReaL.Protocol.Read( packet, ref arg.m_ServerServiceName );
		ReaL.Protocol.Read( packet, ref arg.m_ServerLocal );
	}
	// marshalling end
	public class Factory : ReaL.ProtocolFactory
	{

		static public void Init()
		{
			selfInstance = (GIAuthReq.Factory)ReaL.ProtocolBroker.registProtocolFactory("gi", 6, new GIAuthReq.Factory() );
		}

		static public GIAuthReq.Factory Instance()
		{
			return selfInstance;
		}

		public static GIAuthReq.Factory selfInstance = null;
		public static long count = 0;

		public Factory() : base()
		{
		}

		public override string repository_id()
		{
			return "GI.GIAuthReq";
		}

		public override ReaL.Protocol Create()
		{
			return new GIAuthReq();
		}
	}// end of Factory
}
}
namespace GI {
[System.Serializable]
public class IGAuthedAck : ReaL.Protocol
{
	public IGAuthedAck()
	{
	}

	public static IGAuthedAck CreateInstance()
	{
		ReaL.ProtocolFactory factory = IGAuthedAck.Factory.Instance();
		return (IGAuthedAck)factory.getProtocol();
	}

	public override ReaL.Protocol Create()
	{
		System.Console.Write("ProtocolCreate");
		return new IGAuthedAck();
	}

	public override string repository_id()
	{
		return "GI.IGAuthedAck";
	}

	public override void Init()
	{
		Init(this);
	}

	static public void Init(IGAuthedAck self)
	{
		// Clears the contained list in place, so the same Properties object stays in use.
		self.m_Properties.Init();
	}

	public override ReaL.ProtocolFactory factoryObject()
	{
		return IGAuthedAck.Factory.Instance();
	}

	public void CopyFrom(IGAuthedAck arg)
	{
		// Deep copy through Properties.CopyFrom, which empties this message's list before cloning
		// arg's entries.
		m_Properties.CopyFrom(arg.m_Properties);
	}

	public bool Compare(IGAuthedAck arg)
	{
		bool retValue = true;

		retValue &= m_Properties.Compare(arg.m_Properties);

		return retValue;
	}

	public Properties m_Properties = new Properties();

	// marshalling start
	public override void WritePacket(ReaL.Packet packet)
	{
		ReaL.Protocol.Write(packet,(ReaL.Protocol)this);
		Write(packet, this);
	}

	public override void ReadPacket(ReaL.Packet packet)
	{
		IGAuthedAck arg = this;
		Read(packet, ref arg );
	}

	static public void Write( ReaL.Packet packet, IGAuthedAck arg )
	{
		// The message body is just the Properties encoding: an int count, then three strings per
		// entry.
		Properties.Write( packet, arg.m_Properties );
	}

	static public void Read( ReaL.Packet packet, ref IGAuthedAck arg )
	{
		// The field goes by ref; Properties.Read clears and refills the existing list.
		Properties.Read( packet, ref arg.m_Properties );
	}
	// marshalling end
	public class Factory : ReaL.ProtocolFactory
	{

		static public void Init()
		{
			// Group "gi", number 7; GIAuthReq uses 6 and GIRegistNameNotify 8.
			selfInstance = (IGAuthedAck.Factory)ReaL.ProtocolBroker.registProtocolFactory("gi", 7, new IGAuthedAck.Factory() );
		}

		static public IGAuthedAck.Factory Instance()
		{
			return selfInstance;
		}

		public static IGAuthedAck.Factory selfInstance = null;
		public static long count = 0;

		public Factory() : base()
		{
		}

		public override string repository_id()
		{
			return "GI.IGAuthedAck";
		}

		public override ReaL.Protocol Create()
		{
			return new IGAuthedAck();
		}
	}// end of Factory
}
}
namespace GI {
[System.Serializable]
public class GIRegistNameNotify : ReaL.Protocol
{
	public GIRegistNameNotify()
	{
	}

	public static GIRegistNameNotify CreateInstance()
	{
		ReaL.ProtocolFactory factory = GIRegistNameNotify.Factory.Instance();
		return (GIRegistNameNotify)factory.getProtocol();
	}

	public override ReaL.Protocol Create()
	{
		System.Console.Write("ProtocolCreate");
		return new GIRegistNameNotify();
	}

	public override string repository_id()
	{
		return "GI.GIRegistNameNotify";
	}

	public override void Init()
	{
		Init(this);
	}

	static public void Init(GIRegistNameNotify self)
	{
		self.m_Properties.Init();
	}

	public override ReaL.ProtocolFactory factoryObject()
	{
		return GIRegistNameNotify.Factory.Instance();
	}

	public void CopyFrom(GIRegistNameNotify arg)
	{
		// Deep copy, so later edits to arg's list do not reach this message.
		m_Properties.CopyFrom(arg.m_Properties);
	}

	public bool Compare(GIRegistNameNotify arg)
	{
		bool retValue = true;

		retValue &= m_Properties.Compare(arg.m_Properties);

		return retValue;
	}

	public Properties m_Properties = new Properties();

	// marshalling start
	public override void WritePacket(ReaL.Packet packet)
	{
		ReaL.Protocol.Write(packet,(ReaL.Protocol)this);
		Write(packet, this);
	}

	public override void ReadPacket(ReaL.Packet packet)
	{
		GIRegistNameNotify arg = this;
		Read(packet, ref arg );
	}

	static public void Write( ReaL.Packet packet, GIRegistNameNotify arg )
	{
		Properties.Write( packet, arg.m_Properties );
	}

	static public void Read( ReaL.Packet packet, ref GIRegistNameNotify arg )
	{
		// Clears and refills the existing list, replacing whatever it held.
		Properties.Read( packet, ref arg.m_Properties );
	}
	// marshalling end
	public class Factory : ReaL.ProtocolFactory
	{

		static public void Init()
		{
			selfInstance = (GIRegistNameNotify.Factory)ReaL.ProtocolBroker.registProtocolFactory("gi", 8, new GIRegistNameNotify.Factory() );
		}

		static public GIRegistNameNotify.Factory Instance()
		{
			return selfInstance;
		}

		public static GIRegistNameNotify.Factory selfInstance = null;
		public static long count = 0;

		public Factory() : base()
		{
		}

		public override string repository_id()
		{
			return "GI.GIRegistNameNotify";
		}

		public override ReaL.Protocol Create()
		{
			return new GIRegistNameNotify();
		}
	}// end of Factory
}
}
