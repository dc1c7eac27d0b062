/*
 * A protobuf-net message with one optional unsigned progress value, written under tag 1 only when
 * it is non-zero.
 */
namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameLoadProcess")]
  public class GameLoadProcess : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    public GameLoadProcess() {}
    
    private uint _process = default(uint);
    /// <summary>
    /// A value of 0 is never sent, so a receiver sees the same thing for zero progress as for a
    /// missing field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"process", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint process {
      get { return _process; }
      set { _process = value; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
