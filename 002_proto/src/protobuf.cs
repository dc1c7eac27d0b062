/*
 * Defines protobuf-net message contracts for account requests and responses (transfer, copy,
 * listing, tourist creation) and for payment requests and responses (first-pay reward, debug pay,
 * iOS, Android and Huawei), each as a plain property bag. The serializer creates each object with
 * its parameterless constructor, which lets the field initializers run first, then overwrites only
 * the members whose tags appear in the input, so absent fields keep their initial values. Optional
 * members equal to their DefaultValue are left out when writing. Every class keeps unread tags in
 * a lazily created extension object, so data from a wider schema survives a read and re-write. The
 * classes are partial, so members can also be added to them elsewhere.
 */
namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AccountTransferAccountRsp")]
  public partial class AccountTransferAccountRsp : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Tags 1 to 6 here match AccountCopyAccountRsp member for member in tag, type and format, so
    /// bytes written by either class read back fully into the other.
    /// </summary>
    public AccountTransferAccountRsp() {}
    
    /// <summary>
    /// Starts null; null references are never written, so an unset ret produces no bytes for tag 1,
    /// and after a read a missing ret stays null and callers must check for it.
    /// </summary>
    private proto.Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(Ret))]
    public proto.Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// uint with TwosComplement is written as a plain varint: a value of 3 gives key byte
    /// (2&lt;&lt;3)|0 = 0x10 followed by 0x03, while 0 matches the DefaultValue and is skipped
    /// entirely.
    /// </summary>
    private uint _src_account_type = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"src_account_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint src_account_type {
      get { return _src_account_type; }
      set { _src_account_type = value; }
    }
    /// <summary>
    /// Initialised to "" rather than null, so reading a message that lacks tag 3 yields an empty
    /// string; "" also equals the DefaultValue, so an empty account is not written at all.
    /// </summary>
    private string _src_account = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"src_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string src_account {
      get { return _src_account; }
      set { _src_account = value; }
    }
    private uint _dst_account_type = default(uint);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"dst_account_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint dst_account_type {
      get { return _dst_account_type; }
      set { _dst_account_type = value; }
    }
    private string _dst_account = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"dst_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string dst_account {
      get { return _dst_account; }
      set { _dst_account = value; }
    }
    /// <summary>
    /// ulong varint taking one to ten bytes: 300 is written as key 0x30 then 0xAC 0x02, with low
    /// seven bits first and the high bit marking continuation.
    /// </summary>
    private ulong _uid = default(ulong);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong uid {
      get { return _uid; }
      set { _uid = value; }
    }
    /// <summary>
    /// Holds tags this class does not declare; it stays null until the serializer asks with
    /// createIfMissing true, so messages with no unknown fields allocate nothing extra.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit interface implementation, reachable only through an IExtensible reference;
    /// Extensible.GetExtensionObject creates the store through the ref argument on first demand and
    /// returns the existing one afterwards.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AccountCopyAccountReq")]
  public partial class AccountCopyAccountReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Both members are nested messages written as length-delimited submessages; with both left
    /// null, an instance serializes to zero bytes.
    /// </summary>
    public AccountCopyAccountReq() {}
    
    private proto.AuthAccount _src_auth_account = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"src_auth_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(AuthAccount))]
    public proto.AuthAccount src_auth_account {
      get { return _src_auth_account; }
      set { _src_auth_account = value; }
    }
    /// <summary>
    /// Independent of the source account; tag 2 gives key byte 0x12, wire type 2 for
    /// length-delimited.
    /// </summary>
    private proto.AuthAccount _dst_auth_account = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"dst_auth_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(AuthAccount))]
    public proto.AuthAccount dst_auth_account {
      get { return _dst_auth_account; }
      set { _dst_auth_account = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AccountCopyAccountRsp")]
  public partial class AccountCopyAccountRsp : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Same six tags and formats as AccountTransferAccountRsp, so shared handling code can copy
    /// members across one for one.
    /// </summary>
    public AccountCopyAccountRsp() {}
    
    private proto.Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(Ret))]
    public proto.Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// Zero is indistinguishable from unset: it is skipped when writing and an absent tag reads
    /// back as 0.
    /// </summary>
    private uint _src_account_type = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"src_account_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint src_account_type {
      get { return _src_account_type; }
      set { _src_account_type = value; }
    }
    private string _src_account = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"src_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string src_account {
      get { return _src_account; }
      set { _src_account = value; }
    }
    private uint _dst_account_type = default(uint);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"dst_account_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint dst_account_type {
      get { return _dst_account_type; }
      set { _dst_account_type = value; }
    }
    private string _dst_account = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"dst_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string dst_account {
      get { return _dst_account; }
      set { _dst_account = value; }
    }
    /// <summary>
    /// Tag 6 with varint wire type gives key byte 0x30.
    /// </summary>
    private ulong _uid = default(ulong);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong uid {
      get { return _uid; }
      set { _uid = value; }
    }
    /// <summary>
    /// Unknown tags read into this response are kept here and written back out on re-serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AccountGetMyAccountsReq")]
  public partial class AccountGetMyAccountsReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Only member is one nested message at tag 1; if it is null the request serializes empty.
    /// </summary>
    public AccountGetMyAccountsReq() {}
    
    private proto.AuthAccount _auth_account = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"auth_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(AuthAccount))]
    public proto.AuthAccount auth_account {
      get { return _auth_account; }
      set { _auth_account = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AccountGetMyAccountsRsp")]
  public partial class AccountGetMyAccountsRsp : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Extends the layout of GetMyAccountsRsp with a uid at tag 3 while keeping tags 1 and 2
    /// identical.
    /// </summary>
    public AccountGetMyAccountsRsp() {}
    
    private proto.Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(Ret))]
    public proto.Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// Readonly and created once, with a getter only; protobuf-net adds decoded items to this
    /// existing list, so merging into an instance that already holds keys appends rather than
    /// replaces.
    /// </summary>
    private readonly global::System.Collections.Generic.List<proto.AccountKey> _account_keys = new global::System.Collections.Generic.List<proto.AccountKey>();
    /// <summary>
    /// A repeated field, hence no IsRequired or DefaultValue; each element is written as its own
    /// tag-2 submessage in list order, and an empty list writes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"account_keys", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<proto.AccountKey> account_keys {
      get { return _account_keys; }
    }
    
    /// <summary>
    /// Tag 3 gives key byte 0x18; if a GetMyAccountsRsp parses these bytes, this value lands in
    /// that class's extension object instead of being lost.
    /// </summary>
    private ulong _uid = default(ulong);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong uid {
      get { return _uid; }
      set { _uid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetMyAccountsReq")]
  public partial class GetMyAccountsReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Declares no members, so a fresh instance serializes to an empty byte sequence and any tags
    /// found on input go only to the extension object.
    /// </summary>
    public GetMyAccountsReq() {}
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetMyAccountsRsp")]
  public partial class GetMyAccountsRsp : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Tags 1 and 2 match AccountGetMyAccountsRsp, so either class can read the other's ret and
    /// keys.
    /// </summary>
    public GetMyAccountsRsp() {}
    
    private proto.Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(Ret))]
    public proto.Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// Same append-on-read list semantics as the account_keys in AccountGetMyAccountsRsp; the list
    /// instance is never swapped, so references held by callers stay valid.
    /// </summary>
    private readonly global::System.Collections.Generic.List<proto.AccountKey> _account_keys = new global::System.Collections.Generic.List<proto.AccountKey>();
    [global::ProtoBuf.ProtoMember(2, Name=@"account_keys", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<proto.AccountKey> account_keys {
      get { return _account_keys; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AccountCreateTouristAccountByOtherAccountReq")]
  public partial class AccountCreateTouristAccountByOtherAccountReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// A string at tag 1 and a nested message at tag 2; either may be absent, leaving "" or null
    /// respectively.
    /// </summary>
    public AccountCreateTouristAccountByOtherAccountReq() {}
    
    private string _device_id = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"device_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string device_id {
      get { return _device_id; }
      set { _device_id = value; }
    }
    private proto.AuthAccount _auth_account = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"auth_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(AuthAccount))]
    public proto.AuthAccount auth_account {
      get { return _auth_account; }
      set { _auth_account = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AccountCreateTouristAccountByOtherAccountRsp")]
  public partial class AccountCreateTouristAccountByOtherAccountRsp : global::ProtoBuf.IExtensible {
    /// <summary>
    /// The response carries ret first, then the tourist account and uid at tags 2 and 3, with the
    /// other account's type and name at tags 4 and 5.
    /// </summary>
    public AccountCreateTouristAccountByOtherAccountRsp() {}
    
    private proto.Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(Ret))]
    public proto.Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    private string _tourist_account = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"tourist_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string tourist_account {
      get { return _tourist_account; }
      set { _tourist_account = value; }
    }
    private ulong _uid = default(ulong);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong uid {
      get { return _uid; }
      set { _uid = value; }
    }
    /// <summary>
    /// Tag 4 varint gives key byte 0x20; a type of 0 is not written.
    /// </summary>
    private uint _other_account_type = default(uint);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"other_account_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint other_account_type {
      get { return _other_account_type; }
      set { _other_account_type = value; }
    }
    private string _other_account = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"other_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string other_account {
      get { return _other_account; }
      set { _other_account = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PayRedeemFirstPayRewardReq")]
  public partial class PayRedeemFirstPayRewardReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Single uint member; requesting item 0 produces an empty message, indistinguishable on the
    /// wire from a request with no item set.
    /// </summary>
    public PayRedeemFirstPayRewardReq() {}
    
    private uint _reward_item_id = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"reward_item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint reward_item_id {
      get { return _reward_item_id; }
      set { _reward_item_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PayRedeemFirstPayRewardRsp")]
  public partial class PayRedeemFirstPayRewardRsp : global::ProtoBuf.IExtensible {
    /// <summary>
    /// ret occupies tag 1 here, so reward_item_id moves to tag 2 and has a different key byte than
    /// in the request (0x10 instead of 0x08).
    /// </summary>
    public PayRedeemFirstPayRewardRsp() {}
    
    private proto.Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(Ret))]
    public proto.Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// Tag 2 varint; 0 is omitted and reads back as 0.
    /// </summary>
    private uint _reward_item_id = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"reward_item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint reward_item_id {
      get { return _reward_item_id; }
      set { _reward_item_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PayDebugReq")]
  public partial class PayDebugReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// pay_amount is unsigned, so values range from 0 to 4294967295 and never take the ten-byte
    /// negative encoding.
    /// </summary>
    public PayDebugReq() {}
    
    private uint _pay_amount = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pay_amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint pay_amount {
      get { return _pay_amount; }
      set { _pay_amount = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PayDebugRsp")]
  public partial class PayDebugRsp : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Only a ret member; an instance with ret null serializes to zero bytes.
    /// </summary>
    public PayDebugRsp() {}
    
    private proto.Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(Ret))]
    public proto.Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"IosPayReq")]
  public partial class IosPayReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Three strings, raw receipt bytes and a signed count; each string defaults to "" and is
    /// omitted when empty.
    /// </summary>
    public IosPayReq() {}
    
    private string _transaction_id = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"transaction_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string transaction_id {
      get { return _transaction_id; }
      set { _transaction_id = value; }
    }
    private string _production_id = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"production_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string production_id {
      get { return _production_id; }
      set { _production_id = value; }
    }
    /// <summary>
    /// byte[] is written as key 0x1A, a varint length, then the bytes unchanged with no text
    /// encoding; the default is null, and a null array is not written.
    /// </summary>
    private byte[] _receipt_data = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"receipt_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(byte[]))]
    public byte[] receipt_data {
      get { return _receipt_data; }
      set { _receipt_data = value; }
    }
    private string _currency_type = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"currency_type", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string currency_type {
      get { return _currency_type; }
      set { _currency_type = value; }
    }
    /// <summary>
    /// int with TwosComplement is sign-extended to 64 bits before varint encoding, so -1 takes ten
    /// bytes, while small positive counts take one byte.
    /// </summary>
    private int _currency_cnt = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"currency_cnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int currency_cnt {
      get { return _currency_cnt; }
      set { _currency_cnt = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"IosPayRsp")]
  public partial class IosPayRsp : global::ProtoBuf.IExtensible {
    /// <summary>
    /// IosPayRsp and AndroidPayRsp have the same two tags, types and formats, so one handler can
    /// read either.
    /// </summary>
    public IosPayRsp() {}
    
    /// <summary>
    /// No initialiser and no DefaultValue attribute; the field starts null until assigned, unlike
    /// the ret fields of the account responses, which are marked optional.
    /// </summary>
    private proto.Ret _ret;
    /// <summary>
    /// IsRequired true takes this member out of the optional default-value handling that the other
    /// members use.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public proto.Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// bool uses varint wire type: true is written as 0x10 0x01, and false equals the DefaultValue
    /// and is skipped.
    /// </summary>
    private bool _is_first_recharge = false;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"is_first_recharge", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_first_recharge {
      get { return _is_first_recharge; }
      set { _is_first_recharge = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AndroidPayReq")]
  public partial class AndroidPayReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Tags are numbered per message: receipt_data is tag 1 here but tag 3 in IosPayReq, so the two
    /// requests are not interchangeable on the wire.
    /// </summary>
    public AndroidPayReq() {}
    
    private byte[] _receipt_data = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"receipt_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(byte[]))]
    public byte[] receipt_data {
      get { return _receipt_data; }
      set { _receipt_data = value; }
    }
    /// <summary>
    /// Stored and passed as a string with no checking at this layer; "" is treated as unset.
    /// </summary>
    private string _signature = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"signature", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string signature {
      get { return _signature; }
      set { _signature = value; }
    }
    private string _currency_type = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"currency_type", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string currency_type {
      get { return _currency_type; }
      set { _currency_type = value; }
    }
    /// <summary>
    /// Same sign-extended varint as currency_cnt in IosPayReq: negatives cost ten bytes.
    /// </summary>
    private int _currency_cnt = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"currency_cnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int currency_cnt {
      get { return _currency_cnt; }
      set { _currency_cnt = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AndroidPayRsp")]
  public partial class AndroidPayRsp : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Layout matches IosPayRsp: a required ret at tag 1 and an optional bool at tag 2.
    /// </summary>
    public AndroidPayRsp() {}
    
    /// <summary>
    /// Starts null, like the ret in IosPayRsp, until a handler assigns it.
    /// </summary>
    private proto.Ret _ret;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public proto.Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    private bool _is_first_recharge = false;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"is_first_recharge", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_first_recharge {
      get { return _is_first_recharge; }
      set { _is_first_recharge = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"HuaweiPayReq")]
  public partial class HuaweiPayReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Largest contract here with eleven members; every tag from 1 to 11 still fits in a single key
    /// byte, because tags up to 15 do.
    /// </summary>
    public HuaweiPayReq() {}
    
    /// <summary>
    /// FixedSize float uses wire type 5: key byte 0x0D then four little-endian IEEE 754 bytes, so
    /// 1.5f always costs five bytes and 0.0f is skipped.
    /// </summary>
    private float _amount = default(float);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"amount", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float amount {
      get { return _amount; }
      set { _amount = value; }
    }
    /// <summary>
    /// Signed 32-bit here, whereas the other messages in this namespace use ulong for uid; negative
    /// values are encoded in ten bytes, and values above int.MaxValue cannot be held.
    /// </summary>
    private int _uid = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int uid {
      get { return _uid; }
      set { _uid = value; }
    }
    private string _production_id = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"production_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string production_id {
      get { return _production_id; }
      set { _production_id = value; }
    }
    private string _order_id = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"order_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string order_id {
      get { return _order_id; }
      set { _order_id = value; }
    }
    /// <summary>
    /// Times are carried as opaque strings; no parsing or format checking happens in this class.
    /// </summary>
    private string _ordertime = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"ordertime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ordertime {
      get { return _ordertime; }
      set { _ordertime = value; }
    }
    /// <summary>
    /// Signed varint at tag 6; 0 is not written and reads back as 0.
    /// </summary>
    private int _paytype = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"paytype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int paytype {
      get { return _paytype; }
      set { _paytype = value; }
    }
    private string _productname = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"productname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string productname {
      get { return _productname; }
      set { _productname = value; }
    }
    private string _requestid = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"requestid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string requestid {
      get { return _requestid; }
      set { _requestid = value; }
    }
    /// <summary>
    /// Tag 9 int; 0 matches the DefaultValue, so a zero result is omitted and indistinguishable
    /// from an absent one.
    /// </summary>
    private int _result = default(int);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int result {
      get { return _result; }
      set { _result = value; }
    }
    private string _tradetime = "";
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"tradetime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string tradetime {
      get { return _tradetime; }
      set { _tradetime = value; }
    }
    /// <summary>
    /// Tag 11 with length-delimited wire type gives key (11&lt;&lt;3)|2 = 90, a single byte 0x5A.
    /// </summary>
    private string _currency_type = "";
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"currency_type", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string currency_type {
      get { return _currency_type; }
      set { _currency_type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"HuaweiPayRsp")]
  public partial class HuaweiPayRsp : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Returns ret plus three strings, each of which defaults to "" when absent.
    /// </summary>
    public HuaweiPayRsp() {}
    
    /// <summary>
    /// Required and uninitialised, the same as the ret in IosPayRsp and AndroidPayRsp.
    /// </summary>
    private proto.Ret _ret;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public proto.Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// The same names as in HuaweiPayReq but different tags (2, 3 and 4 here instead of 3, 4 and
    /// 7), so values must be copied by property, not by tag.
    /// </summary>
    private string _production_id = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"production_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string production_id {
      get { return _production_id; }
      set { _production_id = value; }
    }
    private string _order_id = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"order_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string order_id {
      get { return _order_id; }
      set { _order_id = value; }
    }
    private string _productname = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"productname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string productname {
      get { return _productname; }
      set { _productname = value; }
    }
    /// <summary>
    /// Same lazily created unknown-field store as every other class here, so undeclared tags
    /// survive a round trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
