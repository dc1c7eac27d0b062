/*
 * Declares the mail container message: a list of PbMail entries, a list of uint flags, a current
 * mail id and a uid. Both lists are read-only properties that protobuf-net fills by appending.
 * Like the other contracts, it keeps unknown tags in an extension object.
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
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbMailInfo")]
	public class PbMailInfo : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		
		public PbMailInfo() {}
		
		private readonly global::System.Collections.Generic.List<PbMail> _mail_list = new global::System.Collections.Generic.List<PbMail>();
		[global::ProtoBuf.ProtoMember(1, Name=@"mail_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PbMail> mail_list
		{
			get { return _mail_list; }
		}
		
		private readonly global::System.Collections.Generic.List<uint> _sys_mail_add_flag = new global::System.Collections.Generic.List<uint>();
		/// <summary>
		/// Repeated uint without IsPacked, so each value is written under its own key; for example,
		/// three flags produce three separate tag-2 entries. Reading appends to the existing list.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, Name=@"sys_mail_add_flag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<uint> sys_mail_add_flag
		{
			get { return _sys_mail_add_flag; }
		}
		
		private uint _cur_mail_id = default(uint);
		/// <summary>
		/// Tag 3. A cur_mail_id of 0 matches the default, so it is omitted on write and reads back
		/// as 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"cur_mail_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint cur_mail_id
		{
			get { return _cur_mail_id; }
			set { _cur_mail_id = value; }
		}
		
		private ulong _uid = default(ulong);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong uid
		{
			get { return _uid; }
			set { _uid = value; }
		}
		
		
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
