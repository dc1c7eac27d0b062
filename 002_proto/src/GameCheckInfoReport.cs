/*
 * A protobuf-net message that pairs a frame number with a 64-bit checksum. Both fields are
 * optional, and each is left out of the output while it is zero.
 */
namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameCheckInfoReport")]
  public class GameCheckInfoReport : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    public GameCheckInfoReport() {}
    
    private uint _frame_id = default(uint);
    /// <summary>
    /// The tag number, not the property name, identifies the field on the wire. Changing 1 breaks
    /// decoding by the other side, while renaming the property does not.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"frame_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint frame_id {
      get { return _frame_id; }
      set { _frame_id = value; }
    }
    private ulong _checksum = default(ulong);
    /// <summary>
    /// A ulong varint uses up to 10 bytes, so a checksum with its high bits set takes the full
    /// width.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"checksum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong checksum {
      get { return _checksum; }
      set { _checksum = value; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
