/*
 * Declares four protobuf-net message contracts for two draw exchanges. DrawFreeHeroReq is empty,
 * and DrawRaffleItemReq carries only a group id. DrawFreeHeroRsp and DrawRaffleItemRsp report a
 * Ret status, one chosen PbItem, a PbItem list, an "activity over" flag and a chosen index. The
 * classes hold no logic: protobuf-net reads the ProtoContract and ProtoMember attributes to map
 * each property to a numbered field. Each instance keeps fields it does not recognise in its own
 * extension object.
 */
using proto;
using System;

namespace proto
{
	/// <summary>
	/// With no ProtoMember properties, an instance serializes to an empty payload, unless unknown
	/// fields were captured into its extension object by an earlier deserialize.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="DrawFreeHeroReq")]
	public class DrawFreeHeroReq : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Starts null and is created on demand by Extensible.GetExtensionObject. protobuf-net
		/// stores fields with unrecognised tags here, so they survive a read-then-write round trip.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// Explicit interface implementation, so it is reachable only through an IExtensible
		/// reference. With createIfMissing false it returns the current field, which is null while
		/// no extension data exists.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="DrawFreeHeroRsp")]
	public class DrawFreeHeroRsp : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// Null means tag 1 was not received; a null ret is also left off the wire when writing.
		/// </summary>
		private Ret _ret = null;
		private PbItem _selected_hero = null;
		/// <summary>
		/// Readonly and never replaced: protobuf-net adds decoded elements to this existing list,
		/// so merging into an object that already holds items appends rather than replaces.
		/// </summary>
		private readonly global::System.Collections.Generic.List<PbItem> _real_get_item_list = new global::System.Collections.Generic.List<PbItem>();
		private bool _is_free_hero_activity_over = false;
		private int _selected_index = 0;

		[global::System.ComponentModel.DefaultValue(null), global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="ret", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public Ret ret
		{
			get { return this._ret; }
			set { this._ret = value; }
		}

		[global::System.ComponentModel.DefaultValue(null), global::ProtoBuf.ProtoMember(2, IsRequired=false, Name="selected_hero", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public PbItem selected_hero
		{
			get { return this._selected_hero; }
			set { this._selected_hero = value; }
		}

		/// <summary>
		/// Getter-only repeated field. Without IsPacked, each PbItem is written as its own tag-3
		/// entry, and an empty list writes nothing at all.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, Name="real_get_item_list", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PbItem> real_get_item_list
		{
			get { return this._real_get_item_list; }
		}

		/// <summary>
		/// False equals the DefaultValue, so a false flag is omitted, and a reader that never sees
		/// tag 4 gets false.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(default(bool)), global::ProtoBuf.ProtoMember(4, IsRequired=false, Name="is_free_hero_activity_over", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public bool is_free_hero_activity_over
		{
			get { return this._is_free_hero_activity_over; }
			set { this._is_free_hero_activity_over = value; }
		}

		/// <summary>
		/// FixedSize makes this a 4-byte sfixed32. An index of 3 costs four bytes instead of one as
		/// a varint, and -1 costs four instead of ten. Zero matches DefaultValue(0) and is omitted.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(0), global::ProtoBuf.ProtoMember(5, IsRequired=false, Name="selected_index", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public int selected_index
		{
			get { return this._selected_index; }
			set { this._selected_index = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="DrawRaffleItemReq")]
	public class DrawRaffleItemReq : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;

		private int _group_id = 0;

		/// <summary>
		/// Signed int in fixed 4-byte form; a group_id of 0 equals the default and is not written.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(0), global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="group_id", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public int group_id
		{
			get { return this._group_id; }
			set { this._group_id = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="DrawRaffleItemRsp")]
	public class DrawRaffleItemRsp : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;

		private Ret _ret = null;
		private int _current_group_id = 0;
		private PbItem _selected_item = null;
		private readonly global::System.Collections.Generic.List<PbItem> _real_get_item_list = new global::System.Collections.Generic.List<PbItem>();
		private bool _is_raffle_item_activity_over = false;
		private int _selected_index = 0;

		[global::System.ComponentModel.DefaultValue(null), global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="ret", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public Ret ret
		{
			get { return this._ret; }
			set { this._ret = value; }
		}

		/// <summary>
		/// Taking tag 2 here shifts every later field up by one compared with DrawFreeHeroRsp. The
		/// two responses share field names but, after ret, not tag numbers.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(0), global::ProtoBuf.ProtoMember(2, IsRequired=false, Name="current_group_id", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public int current_group_id
		{
			get { return this._current_group_id; }
			set { this._current_group_id = value; }
		}

		[global::System.ComponentModel.DefaultValue(null), global::ProtoBuf.ProtoMember(3, IsRequired=false, Name="selected_item", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public PbItem selected_item
		{
			get { return this._selected_item; }
			set { this._selected_item = value; }
		}

		/// <summary>
		/// Same element type and list semantics as DrawFreeHeroRsp.real_get_item_list, but under
		/// tag 4 instead of 3.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, Name="real_get_item_list", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PbItem> real_get_item_list
		{
			get { return this._real_get_item_list; }
		}

		[global::System.ComponentModel.DefaultValue(default(bool)), global::ProtoBuf.ProtoMember(5, IsRequired=false, Name="is_raffle_item_activity_over", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public bool is_raffle_item_activity_over
		{
			get { return this._is_raffle_item_activity_over; }
			set { this._is_raffle_item_activity_over = value; }
		}

		/// <summary>
		/// Tag 6 here versus 5 in DrawFreeHeroRsp; the encoding is the same 4-byte sfixed32.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(0), global::ProtoBuf.ProtoMember(6, IsRequired=false, Name="selected_index", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public int selected_index
		{
			get { return this._selected_index; }
			set { this._selected_index = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
