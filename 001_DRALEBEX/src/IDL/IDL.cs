/*
 * Serializable data types for a packet protocol built on the Packet and Protocol types from ReaL.
 * They cover growable lists of long, float, double and SystemDateTime values, a single
 * SystemDateTime record, and a fixed 65536-byte VarBinary block. Each type pairs CopyFrom and
 * Compare with static Write and Read, and Read consumes exactly what Write emitted, so both must
 * keep the same order. Lists travel as an int count followed by the elements, while VarBinary has
 * no count.
 */
namespace IDL {
using System;
using System.Collections.Generic;
using ReaL;

[Serializable]
public class LongLongList
{
    public List<System.Int64> elementVector = new List<System.Int64>(); 
    public LongLongList()
    {
        Init();
    }
    
    public void Init()
    {
        elementVector.Clear();
    }
    
    /// <summary>
    /// Replaces this list's contents with arg's values, because Init clears the list before the
    /// copy.
    /// </summary>
    public void CopyFrom(LongLongList arg)
    {
        Init();
        for(int i = 0; i < arg.elementVector.Count; ++i)
        {
            System.Int64 element = arg.elementVector[i];
            elementVector.Add(element);
        }
    }
    
    /// <summary>
    /// Lengths are checked first. Then every pair is compared with &amp;= instead of stopping at
    /// the first difference, so the result is true only if all pairs are equal.
    /// </summary>
    public bool Compare(LongLongList arg)
    {
        if(elementVector.Count != arg.elementVector.Count)
        {
            return false;
        }
        bool result = true;
        for(int i = 0; i < elementVector.Count; ++i)
        {
            System.Int64 element = elementVector[i];
            System.Int64 element2 = arg.elementVector[i];
            result &= element == element2;
        }
        return result;
    }
    
    /// <summary>
    /// Wire format: the element count as an int, then each element in order.
    /// </summary>
    public static void Write(Packet packet, LongLongList arg)
    {
        Protocol.Write(packet, arg.elementVector.Count);
        for(int i = 0; i < arg.elementVector.Count; ++i)
        {
            System.Int64 element = arg.elementVector[i];
            Protocol.Write(packet, element);
        }
    }
    
    /// <summary>
    /// Clears arg before reading, so earlier contents are dropped. The count read from the packet
    /// decides how many values are consumed.
    /// </summary>
    public static void Read(Packet packet, ref LongLongList arg)
    {
        arg.elementVector.Clear();
        int size = 0;
        Protocol.Read(packet, ref size);
        for(int i = 0 ; i < size; ++i)
        {
            System.Int64 index = 0;
            Protocol.Read(packet, ref index);
            arg.elementVector.Add(index);
        }
    }
}

/// <summary>
/// Same count-then-elements layout as LongLongList, with Single elements.
/// </summary>
[Serializable]
public class FloatList
{
    public List<System.Single> elementVector = new List<System.Single>(); 
    public FloatList()
    {
        Init();
    }
    
    public void Init()
    {
        elementVector.Clear();
    }
    
    public void CopyFrom(FloatList arg)
    {
        Init();
        for(int i = 0; i < arg.elementVector.Count; ++i)
        {
            System.Single element = arg.elementVector[i];
            elementVector.Add(element);
        }
    }
    
    /// <summary>
    /// Elements are compared with ==, so a NaN element makes two lists unequal even when both hold
    /// NaN there.
    /// </summary>
    public bool Compare(FloatList arg)
    {
        if(elementVector.Count != arg.elementVector.Count)
        {
            return false;
        }
        bool result = true;
        for(int i = 0; i < elementVector.Count; ++i)
        {
            System.Single element = elementVector[i];
            System.Single element2 = arg.elementVector[i];
            result &= element == element2;
        }
        return result;
    }
    
    public static void Write(Packet packet, FloatList arg)
    {
        Protocol.Write(packet, arg.elementVector.Count);
        for(int i = 0; i < arg.elementVector.Count; ++i)
        {
            System.Single element = arg.elementVector[i];
            Protocol.Write(packet, element);
        }
    }
    
    public static void Read(Packet packet, ref FloatList arg)
    {
        arg.elementVector.Clear();
        int size = 0;
        Protocol.Read(packet, ref size);
        for(int i = 0 ; i < size; ++i)
        {
            System.Single index = 0;
            Protocol.Read(packet, ref index);
            arg.elementVector.Add(index);
        }
    }
}

/// <summary>
/// Same layout and behaviour as FloatList, with Double elements.
/// </summary>
[Serializable]
public class DoubleList
{
    public List<System.Double> elementVector = new List<System.Double>(); 
    public DoubleList()
    {
        Init();
    }
    
    public void Init()
    {
        elementVector.Clear();
    }
    
    public void CopyFrom(DoubleList arg)
    {
        Init();
        for(int i = 0; i < arg.elementVector.Count; ++i)
        {
            System.Double element = arg.elementVector[i];
            elementVector.Add(element);
        }
    }
    
    public bool Compare(DoubleList arg)
    {
        if(elementVector.Count != arg.elementVector.Count)
        {
            return false;
        }
        bool result = true;
        for(int i = 0; i < elementVector.Count; ++i)
        {
            System.Double element = elementVector[i];
            System.Double element2 = arg.elementVector[i];
            result &= element == element2;
        }
        return result;
    }
    
    public static void Write(Packet packet, DoubleList arg)
    {
        Protocol.Write(packet, arg.elementVector.Count);
        for(int i = 0; i < arg.elementVector.Count; ++i)
        {
            System.Double element = arg.elementVector[i];
            Protocol.Write(packet, element);
        }
    }
    
    public static void Read(Packet packet, ref DoubleList arg)
    {
        arg.elementVector.Clear();
        int size = 0;
        Protocol.Read(packet, ref size);
        for(int i = 0 ; i < size; ++i)
        {
            System.Double index = 0;
            Protocol.Read(packet, ref index);
            arg.elementVector.Add(index);
        }
    }
}

/// <summary>
/// Holds eight Int16 date and time fields. Unlike the list types, it derives from Protocol and is
/// produced through its nested Factory.
/// </summary>
[Serializable]
public class SystemDateTime : Protocol
{
    /// <summary>
    /// Init registers a Factory with ProtocolBroker under "idlbase" and 1 and stores the returned
    /// object in selfInstance. Instance returns that object, which is null until Init has run.
    /// </summary>
    public class Factory : ProtocolFactory
    {
        public static long count = 0;
        public Factory()
        {
        }
        public static void Init()
        {
            Factory.selfInstance = (Factory)ProtocolBroker.registProtocolFactory("idlbase", 1, new Factory());
        }
        
        public static Factory Instance()
        {
            return Factory.selfInstance;
        }
        
        public override string repository_id()
        {
            return "IDL.SystemDateTime";
        }
        
        public override Protocol Create()
        {
            return new SystemDateTime();
        }
        
        public static Factory selfInstance = null;
    }
    
    public System.Int16 wYear;
    
    public System.Int16 wMonth;

    public System.Int16 wDayOfWeek;
    
    public System.Int16 wDay;
    
    public System.Int16 wHour;
    
    public System.Int16 wMinute;
    
    public System.Int16 wSecond;
    
    public System.Int16 wMilliseconds;

    public SystemDateTime()
    {
        
    }
    
    /// <summary>
    /// Takes an object from the registered factory's getProtocol, so Factory.Init must run first,
    /// and casts it to SystemDateTime.
    /// </summary>
    public static SystemDateTime CreateInstance()
    {
        Protocol protocol = SystemDateTime.Factory.Instance().getProtocol();
        return (SystemDateTime)protocol;
    }
    
    public override Protocol Create()
    {
        System.Console.Write("ProtocolCreate");
        return new SystemDateTime();
    }
    
    public override string repository_id()
    {
        return "IDL.SystemDateTime";
    }
    
    public override void Init()
    {
        Init(this);
    }
    
    /// <summary>
    /// A static form of the reset so it can be applied to any instance; all eight fields become 0.
    /// </summary>
    public static void Init(SystemDateTime self)
    {
        self.wYear = 0;
        self.wMonth = 0;
        self.wDayOfWeek = 0;
        self.wDay = 0;
        self.wHour = 0;
        self.wMinute = 0;
        self.wSecond = 0;
        self.wMilliseconds = 0;
    }
    
    public override ProtocolFactory factoryObject()
    {
        return SystemDateTime.Factory.Instance();
    }
    
    public void CopyFrom(SystemDateTime arg)
    {
        wYear = arg.wYear;
        wMonth = arg.wMonth;
        wDayOfWeek = arg.wDayOfWeek;
        wDay = arg.wDay;
        wHour = arg.wHour;
        wMinute = arg.wMinute;
        wSecond = arg.wSecond;
        wMilliseconds = arg.wMilliseconds;
    }
    
    /// <summary>
    /// Compares all eight fields, including wDayOfWeek and wMilliseconds, without stopping early.
    /// </summary>
    public bool Compare(SystemDateTime arg)
    {
        bool result = true;
        result &= wYear == arg.wYear;
        result &= wMonth == arg.wMonth;
        result &= wDayOfWeek == arg.wDayOfWeek;
        result &= wDay == arg.wDay;
        result &= wHour == arg.wHour;
        result &= wMinute == arg.wMinute;
        result &= wSecond == arg.wSecond;
        result &= wMilliseconds == arg.wMilliseconds;
        return result;
    }

    public override void WritePacket(Packet packet)
    {
        Protocol.Write(packet, this);
        Write(packet, this);
    }
    
    /// <summary>
    /// this cannot be passed by ref inside a class, so it goes through a local. Read fills in the
    /// fields of this same object.
    /// </summary>
    public override void ReadPacket(Packet packet)
    {
        SystemDateTime arg = this;
        Read(packet, ref arg);
    }
    
    /// <summary>
    /// Writes from wYear to wMilliseconds; Read must use exactly this order.
    /// </summary>
    public static void Write(Packet packet, SystemDateTime arg)
    {
        Protocol.Write(packet, arg.wYear);
        Protocol.Write(packet, arg.wMonth);
        Protocol.Write(packet, arg.wDayOfWeek);
        Protocol.Write(packet, arg.wDay);
        Protocol.Write(packet, arg.wHour);
        Protocol.Write(packet, arg.wMinute);
        Protocol.Write(packet, arg.wSecond);
        Protocol.Write(packet, arg.wMilliseconds);
    }
    
    public static void Read(Packet packet, ref SystemDateTime arg)
    {
        Protocol.Read(packet, ref arg.wYear);
        Protocol.Read(packet, ref arg.wMonth);
        Protocol.Read(packet, ref arg.wDayOfWeek);
        Protocol.Read(packet, ref arg.wDay);
        Protocol.Read(packet, ref arg.wHour);
        Protocol.Read(packet, ref arg.wMinute);
        Protocol.Read(packet, ref arg.wSecond);
        Protocol.Read(packet, ref arg.wMilliseconds);
    }
}

[Serializable]
public class SystemDateTimeList
{
    public List<SystemDateTime> elementVector = new List<SystemDateTime>(); 
    public SystemDateTimeList()
    {
        Init();
    }
    
    public void Init()
    {
        elementVector.Clear();
    }
    
    /// <summary>
    /// Each element is copied into a new SystemDateTime, so afterwards the two lists share no
    /// element objects.
    /// </summary>
    public void CopyFrom(SystemDateTimeList arg)
    {
        Init();
        for(int i = 0; i < arg.elementVector.Count; ++i)
        {
            SystemDateTime element = arg.elementVector[i];
            SystemDateTime copy = new SystemDateTime();
            copy.CopyFrom(element);
            elementVector.Add(copy);
        }
    }
    
    public bool Compare(SystemDateTimeList arg)
    {
        if(elementVector.Count != arg.elementVector.Count)
        {
            return false;
        }
        bool result = true;
        for(int i = 0; i < elementVector.Count; ++i)
        {
            SystemDateTime element = elementVector[i];
            SystemDateTime element2 = arg.elementVector[i];
            result &= element.Compare(element2);
        }
        return result;
    }
    
    public static void Write(Packet packet, SystemDateTimeList arg)
    {
        Protocol.Write(packet, arg.elementVector.Count);
        for(int i = 0; i < arg.elementVector.Count; ++i)
        {
            SystemDateTime element = arg.elementVector[i];
            SystemDateTime.Write(packet, element);
        }
    }
    
    /// <summary>
    /// Elements are built with the plain constructor, not through the factory, and each one is
    /// filled by SystemDateTime.Read.
    /// </summary>
    public static void Read(Packet packet, ref SystemDateTimeList arg)
    {
        arg.elementVector.Clear();
        int size = 0;
        Protocol.Read(packet, ref size);
        for(int i = 0 ; i < size; ++i)
        {
            SystemDateTime index = new SystemDateTime();
            SystemDateTime.Read(packet, ref index);
            arg.elementVector.Add(index);
        }
    }
}

/// <summary>
/// A fixed 65536-byte buffer. Write and Read each transfer all 65536 bytes, one Protocol call per
/// byte, with no length prefix, so both ends must treat the block as full size.
/// </summary>
[Serializable]
public class VarBinary
{
    public byte[] elementVector = new byte[65536]; 
    public VarBinary()
    {
        for(int i = 0; i < 65536; ++i)
        {
            byte element = 0;
            elementVector[i] = element;
        }
        
        Init();
    }
    
    public void Init()
    {
        for(int i = 0; i < 65536; ++i)
        {
        }
    }
    
    public void CopyFrom(VarBinary arg)
    {
        for(int i = 0; i < 65536; ++i)
        {
        }
    }
    
    /// <summary>
    /// Compares all 65536 bytes without stopping at the first difference.
    /// </summary>
    public bool Compare(VarBinary arg)
    {
        bool result = true;
        for(int i = 0; i < 65536; ++i)
        {
            byte element = elementVector[i];
            byte element2 = arg.elementVector[i];
            result &= element == element2;
        }
        return result;
    }
    
    public static void Write(Packet packet, VarBinary arg)
    {
        for(int i = 0; i < 65536; ++i)
        {
            byte element = arg.elementVector[i];
            Protocol.Write(packet, element);
        }
    }
    
    public static void Read(Packet packet, ref VarBinary arg)
    {
        for(int i = 0 ; i < 65536; ++i)
        {
            byte index = 0;
            Protocol.Read(packet, ref index);
            arg.elementVector[i] = index;
        }
    }
}


}
