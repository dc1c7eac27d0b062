/*
 * Defines protobuf-net message contracts for a role's registration, login, image and description
 * data in the proto namespace. Each class pairs private backing fields with public properties
 * tagged by ProtoMember. The fields start at the type default or an empty string. The serializer
 * reads and writes these properties by tag number, not by name. PbRoleDescInfo holds a list of
 * PbImageInfo, so image entries travel nested inside a role description. Every class implements
 * IExtensible and keeps fields with undeclared tags in its own extension object, so extra data
 * from a newer writer survives a read and rewrite.
 */
using proto;
using System;
using System.Collections.Generic;
using System.Security;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using ProtoBuf;
using ProtoBuf.Meta;
using ProtoBuf.Serializers;

namespace proto
{
	/// <summary>
	/// Marked Serializable as well as ProtoContract, so the type can also pass through .NET's own
	/// serializers. The contract Name sets the message name protobuf-net uses for this type.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRoleRegisterInfo")]
	public class PbRoleRegisterInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Holds fields read from the wire whose tags this class does not declare. It stays null
		/// until protobuf-net asks for it with createIfMissing true through GetExtensionObject
		/// below.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		
		public PbRoleRegisterInfo() {}
		
		private ulong _uid = default(ulong);
		/// <summary>
		/// Tag numbers, not property names, identify fields on the wire, so renumbering a member
		/// makes old data decode into the wrong field or land in the extension object. Because
		/// IsRequired is false and a DefaultValue is given, protobuf-net omits the field when it
		/// equals the default. A uid of 0 is therefore never written and simply reads back as 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong uid
		{
			get { return _uid; }
			set { _uid = value; }
		}
		
		private uint _register_time = default(uint);
		/// <summary>
		/// Tags here jump from 1 to 5, 10, 11 and 100, and such gaps are valid. Larger tags only
		/// cost a longer key: tags up to 15 fit a one-byte key, while tag 100 needs two bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"register_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint register_time
		{
			get { return _register_time; }
			set { _register_time = value; }
		}
		
		private uint _account_type = default(uint);
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"account_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint account_type
		{
			get { return _account_type; }
			set { _account_type = value; }
		}
		
		private string _account_id = "";
		/// <summary>
		/// The backing field starts as an empty string, matching DefaultValue(""). An unset
		/// account_id is therefore left out of the output and reads back as empty text rather than
		/// null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string account_id
		{
			get { return _account_id; }
			set { _account_id = value; }
		}
		
		private bool _reported_zenlefen_link = default(bool);
		/// <summary>
		/// Only a true value is written. False matches the default and is omitted, so after a read
		/// an absent field and an explicit false look the same.
		/// </summary>
		[global::ProtoBuf.ProtoMember(100, IsRequired = false, Name=@"reported_zenlefen_link", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool reported_zenlefen_link
		{
			get { return _reported_zenlefen_link; }
			set { _reported_zenlefen_link = value; }
		}
		
		
		/// <summary>
		/// Explicit interface member that protobuf-net calls to fetch the extension store. When
		/// createIfMissing is true, the helper creates the store and saves it into extensionObject
		/// through the ref argument; otherwise it returns whatever is there, which may be null.
		/// </summary>
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Login counters and times for a role, tagged consecutively from 1 to 17. Every tag fits a
	/// one-byte key except channel and matching_version, whose tags 16 and 17 need two bytes.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRoleLoginInfo")]
	public class PbRoleLoginInfo : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		
		public PbRoleLoginInfo() {}
		
		private uint _last_login_time = default(uint);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"last_login_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint last_login_time
		{
			get { return _last_login_time; }
			set { _last_login_time = value; }
		}
		
		private uint _total_login_days = default(uint);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"total_login_days", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint total_login_days
		{
			get { return _total_login_days; }
			set { _total_login_days = value; }
		}
		
		private uint _continuous_login_days = default(uint);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"continuous_login_days", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint continuous_login_days
		{
			get { return _continuous_login_days; }
			set { _continuous_login_days = value; }
		}
		
		private uint _last_hour_check_time = default(uint);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"last_hour_check_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint last_hour_check_time
		{
			get { return _last_hour_check_time; }
			set { _last_hour_check_time = value; }
		}
		
		private uint _last_logout_time = default(uint);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"last_logout_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint last_logout_time
		{
			get { return _last_logout_time; }
			set { _last_logout_time = value; }
		}
		
		private int _time_offset = default(int);
		/// <summary>
		/// TwosComplement on an int is the plain varint encoding, not zigzag. A negative
		/// time_offset, such as -1, therefore takes ten bytes on the wire, while 0 is omitted
		/// entirely.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"time_offset", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int time_offset
		{
			get { return _time_offset; }
			set { _time_offset = value; }
		}
		
		private uint _last_login_ip = default(uint);
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"last_login_ip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint last_login_ip
		{
			get { return _last_login_ip; }
			set { _last_login_ip = value; }
		}
		
		private uint _last_week_check_time = default(uint);
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"last_week_check_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint last_week_check_time
		{
			get { return _last_week_check_time; }
			set { _last_week_check_time = value; }
		}
		
		private uint _version = default(uint);
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint version
		{
			get { return _version; }
			set { _version = value; }
		}
		
		private uint _client_heartbeat_time = default(uint);
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"client_heartbeat_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint client_heartbeat_time
		{
			get { return _client_heartbeat_time; }
			set { _client_heartbeat_time = value; }
		}
		
		private uint _ban_end_time = default(uint);
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"ban_end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint ban_end_time
		{
			get { return _ban_end_time; }
			set { _ban_end_time = value; }
		}
		
		private uint _total_online_time = default(uint);
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"total_online_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint total_online_time
		{
			get { return _total_online_time; }
			set { _total_online_time = value; }
		}
		
		private int _time_zone = default(int);
		/// <summary>
		/// Signed like time_offset and encoded the same way, so a negative zone value also costs
		/// ten bytes and 0 is not written.
		/// </summary>
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"time_zone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int time_zone
		{
			get { return _time_zone; }
			set { _time_zone = value; }
		}
		
		private ulong _last_period_check_time = default(ulong);
		/// <summary>
		/// The only 64-bit field in this message, but it is still a varint, so small values stay
		/// short; for example, 300 encodes in two bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"last_period_check_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong last_period_check_time
		{
			get { return _last_period_check_time; }
			set { _last_period_check_time = value; }
		}
		
		private string _country = "";
		/// <summary>
		/// Empty string by default, like account_id in PbRoleRegisterInfo, so an unset country is
		/// omitted and reads back as empty.
		/// </summary>
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"country", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string country
		{
			get { return _country; }
			set { _country = value; }
		}
		
		private uint _channel = default(uint);
		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"channel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint channel
		{
			get { return _channel; }
			set { _channel = value; }
		}
		
		private uint _matching_version = default(uint);
		[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"matching_version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint matching_version
		{
			get { return _matching_version; }
			set { _matching_version = value; }
		}
		
		
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// One element of PbRoleDescInfo.image_list, written as a nested message. Each of its four
	/// fields is written only when it differs from its default.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbImageInfo")]
	public class PbImageInfo : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		
		public PbImageInfo() {}
		
		private uint _id = default(uint);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint id
		{
			get { return _id; }
			set { _id = value; }
		}
		
		private uint _get_time = default(uint);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"get_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint get_time
		{
			get { return _get_time; }
			set { _get_time = value; }
		}
		
		private uint _red_point = default(uint);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"red_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint red_point
		{
			get { return _red_point; }
			set { _red_point = value; }
		}
		
		private long _expire_time = default(long);
		/// <summary>
		/// Signed 64-bit, unlike the uint fields beside it, so a negative expire_time is allowed
		/// and encodes in ten bytes. A value of 0 is never written, so a zero expire_time and a
		/// missing one cannot be told apart after a read.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"expire_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long expire_time
		{
			get { return _expire_time; }
			set { _expire_time = value; }
		}
		
		
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Uses tags 1 and 3 to 7, and no member has tag 2. A tag-2 field in incoming data is therefore
	/// kept in the extension object instead of being mapped to a property.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRoleDescInfo")]
	public class PbRoleDescInfo : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		
		public PbRoleDescInfo() {}
		
		private string _name = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		
		private uint _gender = default(uint);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"gender", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint gender
		{
			get { return _gender; }
			set { _gender = value; }
		}
		
		private bool _name_already_set = default(bool);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"name_already_set", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool name_already_set
		{
			get { return _name_already_set; }
			set { _name_already_set = value; }
		}
		
		private uint _image_id = default(uint);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"image_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint image_id
		{
			get { return _image_id; }
			set { _image_id = value; }
		}
		
		private readonly global::System.Collections.Generic.List<PbImageInfo> _image_list = new global::System.Collections.Generic.List<PbImageInfo>();
		/// <summary>
		/// Repeated field with no setter and no DefaultValue. protobuf-net fills the existing list
		/// by adding each decoded PbImageInfo, so deserializing into an already-used instance
		/// appends to whatever the list holds. Each element is written as its own length-delimited
		/// sub-message, and an empty list writes nothing at all.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, Name=@"image_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PbImageInfo> image_list
		{
			get { return _image_list; }
		}
		
		private uint _zone = default(uint);
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"zone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint zone
		{
			get { return _zone; }
			set { _zone = value; }
		}
		
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
