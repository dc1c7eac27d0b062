/*
 * Defines the DirtyFlag message, which carries one eDirtyFlag value, and three list wrappers
 * holding bytes, strings and ints. DirtyFlag follows the same message pattern: its nested Factory
 * registers with ReaL.ProtocolBroker under group "idlbase", number 0, and CreateInstance depends
 * on that registration having run. Each list encodes as an int count followed by its elements in
 * order. Its Read clears the target list before filling it, and CopyFrom likewise clears before
 * copying.
 */
namespace IDL {
[System.Serializable]
public class DirtyFlag : ReaL.Protocol
{
	public DirtyFlag()
	{
	}

	public static DirtyFlag CreateInstance()
	{
		ReaL.ProtocolFactory factory = DirtyFlag.Factory.Instance();
		// Needs DirtyFlag.Factory.Init to have run; otherwise Instance() is null and this throws
		// NullReferenceException.
		return (DirtyFlag)factory.getProtocol();
	}

	public override ReaL.Protocol Create()
	{
		System.Console.Write("ProtocolCreate");
		return new DirtyFlag();
	}

	public override string repository_id()
	{
		return "IDL.DirtyFlag";
	}

	public override void Init()
	{
		Init(this);
	}

	static public void Init(DirtyFlag self)
	{
		self.m_Flag = eDirtyFlag.eDIRTY_NONE;
	}

	public override ReaL.ProtocolFactory factoryObject()
	{
		return DirtyFlag.Factory.Instance();
	}

	public void CopyFrom(DirtyFlag arg)
	{
		m_Flag = arg.m_Flag;
	}

	public bool Compare(DirtyFlag arg)
	{
		bool retValue = true;

		retValue &= ( m_Flag == arg.m_Flag );

		return retValue;
	}

	/// <summary>
	/// No initializer, so a new instance holds the enum's default value until Init sets
	/// eDIRTY_NONE.
	/// </summary>
	public eDirtyFlag m_Flag;

	// marshalling start
	public override void WritePacket(ReaL.Packet packet)
	{
		ReaL.Protocol.Write(packet,(ReaL.Protocol)this);
		Write(packet, this);
	}

	public override void ReadPacket(ReaL.Packet packet)
	{
		DirtyFlag arg = this;
		Read(packet, ref arg );
	}

	static public void Write( ReaL.Packet packet, DirtyFlag arg )
	{
		// The enum travels as a single char; Read casts that char back, so both sides must keep
		// this char width.
		ReaL.Protocol.Write( packet, (char)arg.m_Flag );
	}

	static public void Read( ReaL.Packet packet, ref DirtyFlag arg )
	{
		char Flag__ = '\0';
		ReaL.Protocol.Read( packet, ref Flag__ );
		// Casting a char to the enum never throws; a value with no named member is kept as is.
		arg.m_Flag = (eDirtyFlag)Flag__;
	}
	// marshalling end
	public class Factory : ReaL.ProtocolFactory
	{

		static public void Init()
		{
			// Group "idlbase", number 0, separate from the "gi" group the message classes use.
			selfInstance = (DirtyFlag.Factory)ReaL.ProtocolBroker.registProtocolFactory("idlbase", 0, new DirtyFlag.Factory() );
		}

		static public DirtyFlag.Factory Instance()
		{
			return selfInstance;
		}

		public static DirtyFlag.Factory selfInstance = null;
		public static long count = 0;

		public Factory() : base()
		{
		}

		public override string repository_id()
		{
			return "IDL.DirtyFlag";
		}

		public override ReaL.Protocol Create()
		{
			return new DirtyFlag();
		}
	}// end of Factory
}
}
namespace IDL {
[System.Serializable]
public class ByteList
{
	public System.Collections.Generic.List<byte> elementVector = new System.Collections.Generic.List<byte>();

	public ByteList()
	{
		Init();
	}

	public void Init()
	{
		elementVector.Clear();
	}

	public void CopyFrom(ByteList arg)
	{
		// Clears first, then appends each byte; bytes are values, so the copy is independent of
		// arg.
		Init();
		for( int i = 0 ; i < arg.elementVector.Count ; ++i )
		{
			byte src_Element = arg.elementVector[i];
			byte Element = 0;
			Element = src_Element;
			elementVector.Add(Element);
		}
	}

	public bool Compare(ByteList arg)
	{
		// Different lengths are unequal at once; otherwise every position is compared, so order
		// matters.
		if( elementVector.Count != arg.elementVector.Count )
		{
			return false;
		}
		bool retValue = true;
		
		int i = 0;
		for( i = 0 ; i < elementVector.Count ; ++i )
		{
			byte thisElement = elementVector[i];
			byte otherElement = arg.elementVector[i];
			retValue &= (thisElement == otherElement );
		}
		
		return retValue;
	}

	// marshallng start
	static public void Write( ReaL.Packet packet, ByteList arg )
	{
		// Count first, then each byte through the overload chosen for byte; Read below mirrors
		// this layout.
		ReaL.Protocol.Write( packet, arg.elementVector.Count );
		int i=0;
		for( i = 0 ; i < arg.elementVector.Count ; ++i )
		{
			byte elem = arg.elementVector[i];
			ReaL.Protocol.Write( packet, elem );
		}
	}
	
	static public void Read( ReaL.Packet packet, ref ByteList arg )
	{
		int i =0;
		int size = 0;
		// Clears first; a zero or negative count leaves the list empty.
		arg.elementVector.Clear();
		ReaL.Protocol.Read( packet, ref size );
		for( i = 0 ; i < size ; ++i )
		{
			byte t = 0;
			ReaL.Protocol.Read( packet, ref t );
			arg.elementVector.Add(t);
		}
	}
	// marshalling end
}
[System.Serializable]
public class StringList
{
	public System.Collections.Generic.List<string> elementVector = new System.Collections.Generic.List<string>();

	public StringList()
	{
		Init();
	}

	public void Init()
	{
		elementVector.Clear();
	}

	public void CopyFrom(StringList arg)
	{
		Init();
		for( int i = 0 ; i < arg.elementVector.Count ; ++i )
		{
			string src_Element = arg.elementVector[i];
			string Element = string.Empty;
			Element = src_Element;
			elementVector.Add(Element);
		}
	}

	public bool Compare(StringList arg)
	{
		if( elementVector.Count != arg.elementVector.Count )
		{
			return false;
		}
		bool retValue = true;
		
		int i = 0;
		for( i = 0 ; i < elementVector.Count ; ++i )
		{
			string thisElement = elementVector[i];
			string otherElement = arg.elementVector[i];
			// == compares string contents, and two null entries count as equal.
			retValue &= (thisElement == otherElement );
		}
		
		return retValue;
	}

	// marshallng start
	static public void Write( ReaL.Packet packet, StringList arg )
	{
		// Layout is an int count, then each string in list order; ["a","b"] gives count 2, then
		// "a", then "b".
		ReaL.Protocol.Write( packet, arg.elementVector.Count );
		int i=0;
		for( i = 0 ; i < arg.elementVector.Count ; ++i )
		{
			string elem = arg.elementVector[i];
			ReaL.Protocol.Write( packet, elem );
		}
	}
	
	static public void Read( ReaL.Packet packet, ref StringList arg )
	{
		int i =0;
		int size = 0;
		arg.elementVector.Clear();
		ReaL.Protocol.Read( packet, ref size );
		for( i = 0 ; i < size ; ++i )
		{
			string t = string.Empty;
			ReaL.Protocol.Read( packet, ref t );
			arg.elementVector.Add(t);
		}
	}
	// marshalling end
}
[System.Serializable]
public class LongList
{
	/// <summary>
	/// Elements are 32-bit int values, written and read with the int overloads.
	/// </summary>
	public System.Collections.Generic.List<int> elementVector = new System.Collections.Generic.List<int>();

	public LongList()
	{
		Init();
	}

	public void Init()
	{
		elementVector.Clear();
	}

	public void CopyFrom(LongList arg)
	{
		Init();
		for( int i = 0 ; i < arg.elementVector.Count ; ++i )
		{
			int src_Element = arg.elementVector[i];
			int Element = 0;
			Element = src_Element;
			elementVector.Add(Element);
		}
	}

	public bool Compare(LongList arg)
	{
		if( elementVector.Count != arg.elementVector.Count )
		{
			return false;
		}
		bool retValue = true;
		
		int i = 0;
		for( i = 0 ; i < elementVector.Count ; ++i )
		{
			int thisElement = elementVector[i];
			int otherElement = arg.elementVector[i];
			retValue &= (thisElement == otherElement );
		}
		
		return retValue;
	}

	// marshallng start
	static public void Write( ReaL.Packet packet, LongList arg )
	{
		ReaL.Protocol.Write( packet, arg.elementVector.Count );
		int i=0;
		for( i = 0 ; i < arg.elementVector.Count ; ++i )
		{
			int elem = arg.elementVector[i];
			ReaL.Protocol.Write( packet, elem );
		}
	}
	
	static public void Read( ReaL.Packet packet, ref LongList arg )
	{
		int i =0;
		int size = 0;
		// Clears before reading, so earlier contents never mix with the packet's values.
		arg.elementVector.Clear();
		ReaL.Protocol.Read( packet, ref size );
		for( i = 0 ; i < size ; ++i )
		{
			int t = 0;
			ReaL.Protocol.Read( packet, ref t );
			arg.elementVector.Add(t);
		}
	}
	// marshalling end
}
}
