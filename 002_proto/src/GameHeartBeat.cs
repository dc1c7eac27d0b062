/*
 * A protobuf-net liveness message carrying a millisecond time, an optional nested NetworkInfo and
 * a reset flag. The nested message is written under tag 2 as a length-prefixed submessage, but
 * only while network_info is not null. Scalars that equal their defaults are skipped, so a
 * heartbeat with every field unset encodes to zero bytes. On decode, absent fields keep the
 * defaults set by the field initialisers.
 */
namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameHeartBeat")]
  public class GameHeartBeat : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    public GameHeartBeat() {}
    
    private long _time_ms = default(long);
    /// <summary>
    /// long with TwosComplement is a plain varint rather than zigzag, so any negative value always
    /// takes 10 bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"time_ms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long time_ms {
      get { return _time_ms; }
      set { _time_ms = value; }
    }
    private NetworkInfo _network_info = null;
    /// <summary>
    /// The reference stays null whenever the sender omits tag 2, so readers must check for null
    /// before using it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"network_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public NetworkInfo network_info {
      get { return _network_info; }
      set { _network_info = value; }
    }
    private bool _reset_kcp = false;
    /// <summary>
    /// false is the default and is never written, so a receiver cannot tell an explicit false apart
    /// from an absent flag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"reset_kcp", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool reset_kcp {
      get { return _reset_kcp; }
      set { _reset_kcp = value; }
    }
  
    /// <summary>
    /// Unknown tags met while decoding are kept in extensionObject so they survive a re-encode.
    /// With createIfMissing false, this can return null when none were stored.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
    /// <summary>
    /// The nested contract has its own tag space, so tags 1 and 2 here do not clash with the outer
    /// message's tags.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"NetworkInfo")]
    public class NetworkInfo : global::ProtoBuf.IExtensible {
      private global::ProtoBuf.IExtension extensionObject;
  
      public NetworkInfo() {}
      
      private uint _network_type = default(uint);
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"network_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(uint))]
      public uint network_type {
        get { return _network_type; }
        set { _network_type = value; }
      }
      private int _latency = default(int);
      /// <summary>
      /// latency is a signed int encoded as a plain varint, so a negative value costs 10 bytes on
      /// the wire.
      /// </summary>
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"latency", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int latency {
        get { return _latency; }
        set { _latency = value; }
      }
    
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
  }
}
