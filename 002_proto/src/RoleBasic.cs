/*
 * Declares three protobuf-net message contracts for a role: a flat record of numeric and string
 * fields, a game-side record with three setting integers, two nested messages and a list of effect
 * ids, and a wrapper that carries one of each. The classes only hold data. Serialization is driven
 * entirely by the ProtoMember attributes, where the tag number, not the property name, identifies
 * a field on the wire, so renaming a property is harmless but renumbering one breaks every reader
 * and writer already using that tag. Each class also keeps fields it does not recognize in its
 * extension object, so a read-modify-write keeps them. There is no required call order.
 */
namespace proto
{
	/// <summary>
	/// Every field starts at its default, and defaults are not written, so a freshly constructed
	/// instance serializes to zero bytes and reads back unchanged.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbMatchRole")]
	public class PbMatchRole : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Stays null until protobuf-net asks for it with createIfMissing true, which happens when
		/// a read meets a tag this class does not declare; the stored bytes are written out again
		/// on the next serialize.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Encoded as a plain varint after the key byte 0x08, which is tag 1 shifted left three
		/// bits with wire type 0. For example, uid 300 is written as 08 AC 02.
		/// </summary>
		private ulong _uid = 0UL;
		/// <summary>
		/// Because of DefaultValue, a uid equal to 0 is skipped on write, so a reader cannot tell
		/// an explicit zero from a field that was never set; the same holds for every scalar in
		/// this class.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong uid
		{
			get { return _uid; }
			set { _uid = value; }
		}

		private uint _gender = default(uint);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"gender", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint gender
		{
			get { return _gender; }
			set { _gender = value; }
		}

		/// <summary>
		/// Strings go out as a length-prefixed UTF-8 run, and an empty name matches the declared
		/// default "", so it is omitted just like a zero number.
		/// </summary>
		private string _name = "";
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}

		private uint _level = default(uint);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint level
		{
			get { return _level; }
			set { _level = value; }
		}

		private uint _image_id = default(uint);
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"image_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint image_id
		{
			get { return _image_id; }
			set { _image_id = value; }
		}

		private uint _rank_mapping_level = default(uint);
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"rank_mapping_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint rank_mapping_level
		{
			get { return _rank_mapping_level; }
			set { _rank_mapping_level = value; }
		}

		private uint _dan = default(uint);
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"dan", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint dan
		{
			get { return _dan; }
			set { _dan = value; }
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

		private uint _is_robot = default(uint);
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"is_robot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint is_robot
		{
			get { return _is_robot; }
			set { _is_robot = value; }
		}

		private uint _black_num = default(uint);
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"black_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint black_num
		{
			get { return _black_num; }
			set { _black_num = value; }
		}

		/// <summary>
		/// TwosComplement writes signed ints as ordinary varints sign-extended to 64 bits, so any
		/// negative elo, even -1, costs ten bytes, while 0 costs nothing and small positives cost
		/// one or two. The other int fields below share this encoding.
		/// </summary>
		private int _elo = default(int);
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"elo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int elo
		{
			get { return _elo; }
			set { _elo = value; }
		}

		private int _ard = default(int);
		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"ard", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int ard
		{
			get { return _ard; }
			set { _ard = value; }
		}

		private int _rank_elo = default(int);
		[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"rank_elo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int rank_elo
		{
			get { return _rank_elo; }
			set { _rank_elo = value; }
		}

		private int _team_elo = default(int);
		[global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"team_elo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int team_elo
		{
			get { return _team_elo; }
			set { _team_elo = value; }
		}

		private int _ai_level = default(int);
		[global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"ai_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int ai_level
		{
			get { return _ai_level; }
			set { _ai_level = value; }
		}

		private int _rank_round_count = default(int);
		[global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"rank_round_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int rank_round_count
		{
			get { return _rank_round_count; }
			set { _rank_round_count = value; }
		}

		private int _rank_victory_percent = default(int);
		[global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"rank_victory_percent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int rank_victory_percent
		{
			get { return _rank_victory_percent; }
			set { _rank_victory_percent = value; }
		}

		private int _rank_lose_streak = default(int);
		[global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"rank_lose_streak", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int rank_lose_streak
		{
			get { return _rank_lose_streak; }
			set { _rank_lose_streak = value; }
		}

		private int _game_round_count = default(int);
		[global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"game_round_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int game_round_count
		{
			get { return _game_round_count; }
			set { _game_round_count = value; }
		}

		private int _game_victory_percent = default(int);
		[global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"game_victory_percent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int game_victory_percent
		{
			get { return _game_victory_percent; }
			set { _game_victory_percent = value; }
		}

		private int _game_lose_streak = default(int);
		[global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"game_lose_streak", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int game_lose_streak
		{
			get { return _game_lose_streak; }
			set { _game_lose_streak = value; }
		}

		private string _country = "";
		[global::ProtoBuf.ProtoMember(26, IsRequired = false, Name=@"country", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
		public string country
		{
			get { return _country; }
			set { _country = value; }
		}

		private int _role_type = default(int);
		[global::ProtoBuf.ProtoMember(27, IsRequired = false, Name=@"role_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int role_type
		{
			get { return _role_type; }
			set { _role_type = value; }
		}

		private int _ai_game_delay = default(int);
		[global::ProtoBuf.ProtoMember(28, IsRequired = false, Name=@"ai_game_delay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int ai_game_delay
		{
			get { return _ai_game_delay; }
			set { _ai_game_delay = value; }
		}

		private uint _mainsvr_bus_id = default(uint);
		/// <summary>
		/// Tags of 16 and above need a two-byte key. Tag 100 with wire type 0 gives 800, written A0
		/// 06, so each nonzero field from here to the end carries two bytes of key overhead,
		/// against one for tag 15 (key 120).
		/// </summary>
		[global::ProtoBuf.ProtoMember(100, IsRequired = false, Name=@"mainsvr_bus_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint mainsvr_bus_id
		{
			get { return _mainsvr_bus_id; }
			set { _mainsvr_bus_id = value; }
		}

		private uint _conn_bus_id = default(uint);
		[global::ProtoBuf.ProtoMember(101, IsRequired = false, Name=@"conn_bus_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint conn_bus_id
		{
			get { return _conn_bus_id; }
			set { _conn_bus_id = value; }
		}

		private uint _ip = default(uint);
		[global::ProtoBuf.ProtoMember(102, IsRequired = false, Name=@"ip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint ip
		{
			get { return _ip; }
			set { _ip = value; }
		}

		private uint _version = default(uint);
		[global::ProtoBuf.ProtoMember(103, IsRequired = false, Name=@"version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint version
		{
			get { return _version; }
			set { _version = value; }
		}

		private uint _res_version = default(uint);
		[global::ProtoBuf.ProtoMember(104, IsRequired = false, Name=@"res_version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint res_version
		{
			get { return _res_version; }
			set { _res_version = value; }
		}
		/// <summary>
		/// Explicit IExtensible implementation that protobuf-net calls during reads and writes. The
		/// Extensible helper receives the field by ref, so it can allocate and store the extension
		/// object lazily and return null when none exists and creation was not requested.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Mixes scalars, two nested messages and a repeated list. The tag numbers here are independent
	/// of PbMatchRole's, even where the two classes use the same property name.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbGameRole")]
	public class PbGameRole : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		private ulong _uid = 0UL;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong uid
		{
			get { return _uid; }
			set { _uid = value; }
		}

		/// <summary>
		/// Bools are written as a one-byte varint 0 or 1, and false equals the default, so only
		/// true ever appears on the wire.
		/// </summary>
		private bool _reject_friend = default(bool);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"reject_friend", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(bool))]
		public bool reject_friend
		{
			get { return _reject_friend; }
			set { _reject_friend = value; }
		}

		/// <summary>
		/// Null means absent. A null reference is not written, and on read it is filled only if tag
		/// 20 is present, so consumers must null-check it, and likewise rune_v3_info.
		/// </summary>
		private PbRoleHeroInfo _hero_info = null;
		[global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"hero_info", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
		public PbRoleHeroInfo hero_info
		{
			get { return _hero_info; }
			set { _hero_info = value; }
		}

		private PbRoleRuneV3Info _rune_v3_info = null;
		[global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"rune_v3_info", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
		public PbRoleRuneV3Info rune_v3_info
		{
			get { return _rune_v3_info; }
			set { _rune_v3_info = value; }
		}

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

		/// <summary>
		/// Readonly with no setter, so the list is never null and protobuf-net fills it in place.
		/// Merging bytes into an existing instance appends to whatever the list already holds, so
		/// clear it first to replace the contents. Without IsPacked, each element is written with
		/// its own key: tag 40 gives key C0 02, so [5, 7] becomes C0 02 05 C0 02 07, six bytes.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _current_effect_ids = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(40, Name=@"current_effect_ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> current_effect_ids
		{
			get { return _current_effect_ids; }
		}
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Wrapper that bundles one PbMatchRole and one PbGameRole. Either may be null, both after
	/// construction and after reading a message that lacked that tag.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbFullGameRole")]
	public class PbFullGameRole : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// A non-null sub-message is written length-prefixed even when all its fields are default:
		/// an empty match_role still emits 0A 00. Reading into an existing non-null match_role
		/// merges into that object rather than replacing it.
		/// </summary>
		private PbMatchRole _match_role = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"match_role", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
		public PbMatchRole match_role
		{
			get { return _match_role; }
			set { _match_role = value; }
		}

		private PbGameRole _game_role = null;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"game_role", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
		public PbGameRole game_role
		{
			get { return _game_role; }
			set { _game_role = value; }
		}
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
