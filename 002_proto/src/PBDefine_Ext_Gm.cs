/*
 * Declares the protobuf-net message contracts for GM item operations: reducing or changing an item
 * count, finding one item by id, and listing items for a context type. The classes hold data only.
 * protobuf-net reads each ProtoMember tag and DataFormat to encode and decode them. Types ending
 * in Req carry only inputs. Those ending in Rsp all start with a required tag 1 ret, and
 * GMGetItemListRsp adds repeated GMItem rows. Every type keeps an extension object so undeclared
 * fields survive a decode and re-encode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace proto
{
	[Serializable, ProtoContract(Name="GMReduceItemCountReq")]
	public class GMReduceItemCountReq : IExtensible
	{
		/// <summary>
		/// Holds wire fields this class does not declare. Extensible.GetExtensionObject creates it
		/// lazily, so it stays null until an unknown field arrives or a caller passes
		/// createIfMissing true.
		/// </summary>
		private IExtension extensionObject;
		/// <summary>
		/// Zero matches the DefaultValue below, so protobuf-net leaves gm_uid off the wire when it
		/// is 0, and a decoded message lacking tag 1 keeps this initial 0.
		/// </summary>
		private uint _gm_uid = default(uint);
		/// <summary>
		/// TwosComplement makes tag 1 a plain varint: key byte 0x08 (1 &lt;&lt; 3 | wire type 0),
		/// then the value in 7-bit groups, at most five bytes for a uint.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name="gm_uid", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(uint))]
		public uint gm_uid
		{
			get { return _gm_uid; }
			set { _gm_uid = value; }
		}
		/// <summary>
		/// Stays null when tag 2 is absent. A non-null PbItem is written as a length-delimited
		/// submessage under key byte 0x12 (2 &lt;&lt; 3 | 2).
		/// </summary>
		private PbItem _item = null;
		[ProtoMember(2, IsRequired = false, Name="item", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public PbItem item
		{
			get { return _item; }
			set { _item = value; }
		}
		/// <summary>
		/// protobuf-net calls this to fetch or create the unknown-field store. Passing
		/// extensionObject by ref lets the helper assign a new store into this instance.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	[Serializable, ProtoContract(Name="GMReduceItemCountRsp")]
	public class GMReduceItemCountRsp : IExtensible
	{
		/// <summary>
		/// Has no initializer, so it starts at the default of Ret until a handler or the
		/// deserializer sets it.
		/// </summary>
		private Ret _ret;
		/// <summary>
		/// IsRequired true makes protobuf-net write tag 1 even when ret holds its default, unlike
		/// the optional members, which are skipped at their default.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name="ret", DataFormat = DataFormat.Default)]
		public Ret ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	[Serializable, ProtoContract(Name="GMChangeItemCountReq")]
	public class GMChangeItemCountReq : IExtensible
	{
		private IExtension extensionObject;
		/// <summary>
		/// Same tags and formats as GMReduceItemCountReq, so the two request bodies produce
		/// identical bytes for identical values, and the bytes alone do not show which of the two
		/// was sent.
		/// </summary>
		private uint _gm_uid = default(uint);
		[ProtoMember(1, IsRequired = false, Name="gm_uid", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(uint))]
		public uint gm_uid
		{
			get { return _gm_uid; }
			set { _gm_uid = value; }
		}
		private PbItem _item = null;
		[ProtoMember(2, IsRequired = false, Name="item", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public PbItem item
		{
			get { return _item; }
			set { _item = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	[Serializable, ProtoContract(Name="GMChangeItemCountRsp")]
	public class GMChangeItemCountRsp : IExtensible
	{
		private Ret _ret;
		[ProtoMember(1, IsRequired = true, Name="ret", DataFormat = DataFormat.Default)]
		public Ret ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	[Serializable, ProtoContract(Name="GMFindItemByIdReq")]
	public class GMFindItemByIdReq : IExtensible
	{
		private IExtension extensionObject;
		private uint _item_id = default(uint);
		/// <summary>
		/// For example, item_id 300 encodes as 08 AC 02. 300 splits into a low 7-bit group of 44
		/// with the continue bit set (0xAC) and a high group of 2 (0x02).
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name="item_id", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(uint))]
		public uint item_id
		{
			get { return _item_id; }
			set { _item_id = value; }
		}
		private uint _item_context_type = default(uint);
		[ProtoMember(2, IsRequired = false, Name="item_context_type", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(uint))]
		public uint item_context_type
		{
			get { return _item_context_type; }
			set { _item_context_type = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	[Serializable, ProtoContract(Name="GMFindItemByIdRsp")]
	public class GMFindItemByIdRsp : IExtensible
	{
		private Ret _ret;
		[ProtoMember(1, IsRequired = true, Name="ret", DataFormat = DataFormat.Default)]
		public Ret ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		/// <summary>
		/// Typed as Item, not the PbItem used by the count requests. It is null when the response
		/// carries no tag 2, so callers must test it before use.
		/// </summary>
		private Item _item = null;
		[ProtoMember(2, IsRequired = false, Name="item", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public Item item
		{
			get { return _item; }
			set { _item = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	[Serializable, ProtoContract(Name="GMItem")]
	public class GMItem : IExtensible
	{
		private IExtension extensionObject;
		private uint _item_id = default(uint);
		[ProtoMember(1, IsRequired = false, Name="item_id", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(uint))]
		public uint item_id
		{
			get { return _item_id; }
			set { _item_id = value; }
		}
		/// <summary>
		/// An empty string equals the DefaultValue and is omitted. A non-empty context goes out as
		/// UTF-8 bytes after a length prefix under key byte 0x12.
		/// </summary>
		private string _context = "";
		[ProtoMember(2, IsRequired = false, Name="context", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string context
		{
			get { return _context; }
			set { _context = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	[Serializable, ProtoContract(Name="GMGetItemListReq")]
	public class GMGetItemListReq : IExtensible
	{
		private IExtension extensionObject;
		private uint _item_context_type = default(uint);
		[ProtoMember(1, IsRequired = false, Name="item_context_type", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(uint))]
		public uint item_context_type
		{
			get { return _item_context_type; }
			set { _item_context_type = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	[Serializable, ProtoContract(Name="GMGetItemListRsp")]
	public class GMGetItemListRsp : IExtensible
	{
		private Ret _ret;
		[ProtoMember(1, IsRequired = true, Name="ret", DataFormat = DataFormat.Default)]
		public Ret ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		/// <summary>
		/// Readonly and getter-only, so the list is never replaced or null. protobuf-net appends
		/// decoded GMItem entries to it, and callers fill it with Add. Each element becomes its own
		/// tag 2 record, and an empty list writes nothing.
		/// </summary>
		private readonly List<GMItem> _item_list = new List<GMItem>();
		[ProtoMember(2, Name="item_list", DataFormat = DataFormat.Default)]
		public List<GMItem> item_list
		{
			get { return _item_list; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
