/*
 * Declares protobuf-net request/response pairs named RemoveMysteryBoxItem, MysteryBoxLuckyDraw,
 * MysteryBoxLuckyBuy and MysteryBoxGetConf. Requests carry at most a uint group_id, plus a uint id
 * list for removal; MysteryBoxGetConfReq carries nothing. Responses lead with a Ret at tag 1.
 * After it come PbItem lists, a flag, an int list, or a list of dataconfig.x_mysterybox_conf
 * records. The classes only hold data: protobuf-net maps properties by tag, and each instance
 * keeps unrecognised fields in its own extension object.
 */
using proto;
using System;

namespace proto
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="RemoveMysteryBoxItemReq")]
	public class RemoveMysteryBoxItemReq : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// Unsigned 32-bit group id, encoded as a 4-byte fixed32 because of FixedSize.
		/// </summary>
		private uint _group_id = 0u;
		private readonly global::System.Collections.Generic.List<uint> _id_remove_list = new global::System.Collections.Generic.List<uint>();

		[global::System.ComponentModel.DefaultValue(0L), global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="group_id", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public uint group_id
		{
			get { return this._group_id; }
			set { this._group_id = value; }
		}

		/// <summary>
		/// Repeated uint in FixedSize form, not packed, so each id gets its own tag byte plus four
		/// value bytes. Removing 3 ids costs 3 × (1 + 4) = 15 bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, Name="id_remove_list", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public global::System.Collections.Generic.List<uint> id_remove_list
		{
			get { return this._id_remove_list; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="RemoveMysteryBoxItemRsp")]
	public class RemoveMysteryBoxItemRsp : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// No initializer, so ret is null until assigned.
		/// </summary>
		private Ret _ret;

		/// <summary>
		/// IsRequired=true with no DefaultValue, unlike the optional ret in DrawFreeHeroRsp.
		/// protobuf-net does not treat this field as a skippable default.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired=true, Name="ret", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public Ret ret
		{
			get { return this._ret; }
			set { this._ret = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MysteryBoxLuckyDrawReq")]
	public class MysteryBoxLuckyDrawReq : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;

		private uint _group_id = 0u;

		[global::System.ComponentModel.DefaultValue(0L), global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="group_id", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public uint group_id
		{
			get { return this._group_id; }
			set { this._group_id = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MysteryBoxLuckyDrawRsp")]
	public class MysteryBoxLuckyDrawRsp : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;

		private Ret _ret;
		/// <summary>
		/// id_list (tag 2) and id_real_list (tag 4) are decoded independently. Nothing in this
		/// class ties their lengths or order together.
		/// </summary>
		private readonly global::System.Collections.Generic.List<PbItem> _id_list = new global::System.Collections.Generic.List<PbItem>();
		/// <summary>
		/// A false value matches the default and is omitted; a missing tag 3 reads back as false.
		/// </summary>
		private bool _is_special = false;
		private readonly global::System.Collections.Generic.List<PbItem> _id_real_list = new global::System.Collections.Generic.List<PbItem>();
		/// <summary>
		/// Each int is written as its own 4-byte sfixed32 entry under tag 5, so a conf id of 5 and
		/// one of -1 both cost four value bytes.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _mystery_box_conf_ids = new global::System.Collections.Generic.List<int>();

		[global::ProtoBuf.ProtoMember(1, IsRequired=true, Name="ret", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public Ret ret
		{
			get { return this._ret; }
			set { this._ret = value; }
		}

		[global::ProtoBuf.ProtoMember(2, Name="id_list", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PbItem> id_list
		{
			get { return this._id_list; }
		}

		[global::System.ComponentModel.DefaultValue(default(bool)), global::ProtoBuf.ProtoMember(3, IsRequired=false, Name="is_special", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public bool is_special
		{
			get { return this._is_special; }
			set { this._is_special = value; }
		}

		[global::ProtoBuf.ProtoMember(4, Name="id_real_list", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PbItem> id_real_list
		{
			get { return this._id_real_list; }
		}

		[global::ProtoBuf.ProtoMember(5, Name="mystery_box_conf_ids", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public global::System.Collections.Generic.List<int> mystery_box_conf_ids
		{
			get { return this._mystery_box_conf_ids; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MysteryBoxLuckyBuyReq")]
	public class MysteryBoxLuckyBuyReq : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;

		private uint _group_id = 0u;

		[global::System.ComponentModel.DefaultValue(0L), global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="group_id", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public uint group_id
		{
			get { return this._group_id; }
			set { this._group_id = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MysteryBoxLuckyBuyRsp")]
	public class MysteryBoxLuckyBuyRsp : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;

		private Ret _ret;
		/// <summary>
		/// Same element type as MysteryBoxLuckyDrawRsp.id_real_list, but carried under tag 2 here
		/// instead of tag 4.
		/// </summary>
		private readonly global::System.Collections.Generic.List<PbItem> _id_real_list = new global::System.Collections.Generic.List<PbItem>();

		[global::ProtoBuf.ProtoMember(1, IsRequired=true, Name="ret", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public Ret ret
		{
			get { return this._ret; }
			set { this._ret = value; }
		}

		[global::ProtoBuf.ProtoMember(2, Name="id_real_list", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PbItem> id_real_list
		{
			get { return this._id_real_list; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Carries no fields; the request's meaning comes entirely from its message type.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MysteryBoxGetConfReq")]
	public class MysteryBoxGetConfReq : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MysteryBoxGetConfRsp")]
	public class MysteryBoxGetConfRsp : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;

		private Ret _ret = null;
		/// <summary>
		/// The elements come from the dataconfig namespace, so serializing this list requires
		/// x_mysterybox_conf to be a type protobuf-net can serialize. Decoded entries are appended
		/// to this readonly list.
		/// </summary>
		private readonly global::System.Collections.Generic.List<global::dataconfig.x_mysterybox_conf> _confs = new global::System.Collections.Generic.List<global::dataconfig.x_mysterybox_conf>();

		/// <summary>
		/// Optional here, unlike the required ret in the other three responses in this namespace
		/// group, so a null ret is simply not written.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(null), global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="ret", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public Ret ret
		{
			get { return this._ret; }
			set { this._ret = value; }
		}

		[global::ProtoBuf.ProtoMember(2, Name="confs", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::dataconfig.x_mysterybox_conf> confs
		{
			get { return this._confs; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
