/*
 * Declares two protobuf-net message contracts: a small record of a stage number and two
 * unsigned-int lists, and a per-role record that embeds one of those alongside ids, flags and
 * three setting integers. As in the other role messages, the classes only hold data, the tag
 * numbers fix the wire format, and unknown fields are preserved in each class's extension object
 * for the next write. No method here runs logic, so nothing depends on call order.
 */
using System;

namespace proto
{
	/// <summary>
	/// Holds a scalar and two repeated lists. Nothing in this type ties the lengths or ordering of
	/// level_list and rune_id_list together, so any pairing between them must be enforced by the
	/// code that fills them.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbGameRuneV3Info")]
	public class PbGameRuneV3Info : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		private uint _stage = default(uint);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"stage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint stage
		{
			get { return _stage; }
			set { _stage = value; }
		}

		/// <summary>
		/// Written unpacked, one key per element. Tag 2 gives key 0x10, so [1, 300] encodes as 10
		/// 01 10 AC 02, five bytes. An empty list writes nothing and reads back empty rather than
		/// null.
		/// </summary>
		private readonly global::System.Collections.Generic.List<uint> _level_list = new global::System.Collections.Generic.List<uint>();
		[global::ProtoBuf.ProtoMember(2, Name=@"level_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<uint> level_list
		{
			get { return _level_list; }
		}

		private readonly global::System.Collections.Generic.List<uint> _rune_id_list = new global::System.Collections.Generic.List<uint>();
		[global::ProtoBuf.ProtoMember(3, Name=@"rune_id_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<uint> rune_id_list
		{
			get { return _rune_id_list; }
		}
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Shares some tag numbers with PbGameRole but not their meaning. Tag 2 is a string name here
	/// and a bool there, so the bytes of one type cannot be read as the other even where property
	/// names match.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbBattleGameRole")]
	public class PbBattleGameRole : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		private ulong _uid = 0UL;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong uid
		{
			get { return _uid; }
			set { _uid = value; }
		}

		private string _name = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Tag 9 with wire type 0 gives the single key byte 0x48, and only true is written.
		/// </summary>
		private bool _prepared = default(bool);
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"prepared", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(bool))]
		public bool prepared
		{
			get { return _prepared; }
			set { _prepared = value; }
		}

		private uint _team_id = default(uint);
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"team_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint team_id
		{
			get { return _team_id; }
			set { _team_id = value; }
		}

		private uint _sid = default(uint);
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"sid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint sid
		{
			get { return _sid; }
			set { _sid = value; }
		}

		private uint _hero_id = default(uint);
		[global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"hero_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint hero_id
		{
			get { return _hero_id; }
			set { _hero_id = value; }
		}

		private uint _card_id = default(uint);
		[global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"card_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint card_id
		{
			get { return _card_id; }
			set { _card_id = value; }
		}

		private uint _skin_id = default(uint);
		[global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"skin_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint skin_id
		{
			get { return _skin_id; }
			set { _skin_id = value; }
		}

		private uint _weapon_id = default(uint);
		[global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"weapon_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint weapon_id
		{
			get { return _weapon_id; }
			set { _weapon_id = value; }
		}

		private bool _is_hero_confirmed = default(bool);
		[global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"is_hero_confirmed", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(bool))]
		public bool is_hero_confirmed
		{
			get { return _is_hero_confirmed; }
			set { _is_hero_confirmed = value; }
		}

		/// <summary>
		/// Nested message under tag 26 with wire type 2, key 210, written D2 01. When null it is
		/// omitted; when set it is written length-prefixed even if empty, and on read it merges
		/// into any instance already held here.
		/// </summary>
		private PbGameRuneV3Info _rune_v3_info = null;
		[global::ProtoBuf.ProtoMember(26, IsRequired = false, Name=@"rune_v3_info", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
		public PbGameRuneV3Info rune_v3_info
		{
			get { return _rune_v3_info; }
			set { _rune_v3_info = value; }
		}

		/// <summary>
		/// These three settings use the same tags, 30 to 32, and types as in PbGameRole, but the
		/// two classes share no base type, so moving the values between them has to be done field
		/// by field.
		/// </summary>
		private int _setting_target_lock = default(int);
		[global::ProtoBuf.ProtoMember(30, IsRequired = false, Name=@"setting_target_lock", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int setting_target_lock
		{
			get { return _setting_target_lock; }
			set { _setting_target_lock = value; }
		}

		private int _setting_target_select = default(int);
		[global::ProtoBuf.ProtoMember(31, IsRequired = false, Name=@"setting_target_select", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int setting_target_select
		{
			get { return _setting_target_select; }
			set { _setting_target_select = value; }
		}

		private int _setting_auto_target = default(int);
		[global::ProtoBuf.ProtoMember(32, IsRequired = false, Name=@"setting_auto_target", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int setting_auto_target
		{
			get { return _setting_auto_target; }
			set { _setting_auto_target = value; }
		}

		private uint _select_king_flag = default(uint);
		[global::ProtoBuf.ProtoMember(40, IsRequired = false, Name=@"select_king_flag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint select_king_flag
		{
			get { return _select_king_flag; }
			set { _select_king_flag = value; }
		}
		/// <summary>
		/// Same lazy extension pattern as the other message classes: the helper creates the object
		/// on demand through the ref parameter, which lets unknown tags from a peer survive a round
		/// trip.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
