/*
 * Four protobuf-net message contracts for account data: a key made of type plus id, the fields of
 * an authentication request, and two friend records, one keyed by an id string and one by a
 * numeric uid. Each class only maps private fields to numbered wire tags through ProtoMember, so
 * serialization is driven entirely by those attributes. Every member is optional, and its
 * DefaultValue matches its field initializer. protobuf-net leaves a member off the wire when it
 * equals that default, and a reader that finds no tag keeps the initializer, so defaults
 * round-trip. Fields this code does not know are kept in a per-instance extension object.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace proto
{
    [Serializable, ProtoContract(Name = @"AccountKey")]

    public class AccountKey : IExtensible
    {
        /// <summary>
        /// Created lazily by Extensible.GetExtensionObject; it holds fields read from the wire that
        /// have no ProtoMember here, so they are written back out when the message is serialized
        /// again.
        /// </summary>
        private IExtension extensionObject;

        private uint _account_type = default(uint);
        /// <summary>
        /// Tag 1 is the wire identity of this member; renumbering breaks compatibility with data or
        /// peers that use the current numbers. A zero type is never written, so a reader cannot
        /// tell zero from absent.
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(1, IsRequired = false, Name = @"account_type", DataFormat = DataFormat.TwosComplement)]
        public uint account_type
        {
            get { return _account_type; }
            set { _account_type = value; }
        }

        private string _account_id = "";
        /// <summary>
        /// An empty id is omitted on write; a null id is skipped too and reads back as empty,
        /// because the reader keeps this initializer.
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = @"account_id", DataFormat = DataFormat.Default)]
        public string account_id
        {
            get { return _account_id; }
            set { _account_id = value; }
        }

        /// <summary>
        /// Explicit implementation, so the extension store is reachable only through IExtensible;
        /// with createIfMissing false it returns the current store, null if no unknown field was
        /// read, instead of allocating one.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Fields of an authentication request: account type and account string, then key location, app
    /// id, timestamp, salt, signature and token. Tags run 1 to 8 without gaps, so a new field needs
    /// tag 9 or higher.
    /// </summary>
    [Serializable, ProtoContract(Name = @"AuthAccount")]
    public class AuthAccount : IExtensible
    {
        private IExtension extensionObject;

        private uint _account_type = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(1, IsRequired = false, Name = @"account_type", DataFormat = DataFormat.TwosComplement)]
        public uint account_type
        {
            get { return _account_type; }
            set { _account_type = value; }
        }

        private string _account = "";
        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = @"account", DataFormat = DataFormat.Default)]
        public string account
        {
            get { return _account; }
            set { _account = value; }
        }

        private string _public_key_url = "";
        [DefaultValue("")]
        [ProtoMember(3, IsRequired = false, Name = @"public_key_url", DataFormat = DataFormat.Default)]
        public string public_key_url
        {
            get { return _public_key_url; }
            set { _public_key_url = value; }
        }

        private string _app_id = "";
        [DefaultValue("")]
        [ProtoMember(4, IsRequired = false, Name = @"app_id", DataFormat = DataFormat.Default)]
        public string app_id
        {
            get { return _app_id; }
            set { _app_id = value; }
        }

        private ulong _timestamp = default(ulong);
        /// <summary>
        /// The timestamp is an unsigned 64-bit varint: small values cost one byte and the largest
        /// cost ten. No unit is fixed by this class, and zero is treated as absent.
        /// </summary>
        [DefaultValue(default(ulong))]
        [ProtoMember(5, IsRequired = false, Name = @"timestamp", DataFormat = DataFormat.TwosComplement)]
        public ulong timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }

        private string _salt = "";
        [DefaultValue("")]
        [ProtoMember(6, IsRequired = false, Name = @"salt", DataFormat = DataFormat.Default)]
        public string salt
        {
            get { return _salt; }
            set { _salt = value; }
        }

        private string _signature = "";
        [DefaultValue("")]
        [ProtoMember(7, IsRequired = false, Name = @"signature", DataFormat = DataFormat.Default)]
        public string signature
        {
            get { return _signature; }
            set { _signature = value; }
        }

        private string _id_token = "";
        [DefaultValue("")]
        [ProtoMember(8, IsRequired = false, Name = @"id_token", DataFormat = DataFormat.Default)]
        public string id_token
        {
            get { return _id_token; }
            set { _id_token = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Friend entry keyed by the string account_id; all three members are strings, so each defaults
    /// to empty and is omitted when empty.
    /// </summary>
    [Serializable, ProtoContract(Name = @"AccountFriend")]
    public class AccountFriend : IExtensible
    {
        private IExtension extensionObject;

        private string _account_id = "";
        [DefaultValue("")]
        [ProtoMember(1, IsRequired = false, Name = @"account_id", DataFormat = DataFormat.Default)]
        public string account_id
        {
            get { return _account_id; }
            set { _account_id = value; }
        }
        
        private string _account_name = "";
        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = @"account_name", DataFormat = DataFormat.Default)]
        public string account_name
        {
            get { return _account_name; }
            set { _account_name = value; }
        }
        
        private string _account_picture = "";
        [DefaultValue("")]
        [ProtoMember(3, IsRequired = false, Name = @"account_picture", DataFormat = DataFormat.Default)]
        public string account_picture
        {
            get { return _account_picture; }
            set { _account_picture = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Friend entry keyed by a numeric uid rather than a string id; a uid of 0 is not written and
    /// reads back as 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"AccountFriendInfo")]
    public class AccountFriendInfo : IExtensible
    {
        private IExtension extensionObject;

        private ulong _uid = default(ulong);
        [DefaultValue(default(ulong))]
        [ProtoMember(1, IsRequired = false, Name = @"uid", DataFormat = DataFormat.TwosComplement)]
        public ulong uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        
        private int _account_type = default(int);
        /// <summary>
        /// Here account_type is a signed int, unlike the uint in AccountKey and AuthAccount; with
        /// TwosComplement a negative value is encoded as a ten-byte varint, not zigzag.
        /// </summary>
        [DefaultValue(default(int))]
        [ProtoMember(2, IsRequired = false, Name = @"account_type", DataFormat = DataFormat.TwosComplement)]
        public int account_type
        {
            get { return _account_type; }
            set { _account_type = value; }
        }
        
        private string _account_name = "";
        [DefaultValue("")]
        [ProtoMember(3, IsRequired = false, Name = @"account_name", DataFormat = DataFormat.Default)]
        public string account_name
        {
            get { return _account_name; }
            set { _account_name = value; }
        }
        
        private string _account_picture = "";
        [DefaultValue("")]
        [ProtoMember(4, IsRequired = false, Name = @"account_picture", DataFormat = DataFormat.Default)]
        public string account_picture
        {
            get { return _account_picture; }
            set { _account_picture = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
