/*
 * Defines the protobuf-net message contracts for the GM-prefixed request/response pairs and the
 * record types those responses carry. Each request has a response with the same stem:
 * GMGetChatRecordByUidRsp and GMGetChatRecordRsp return lists of ChatRecordInfo,
 * GMGetMallSaleFlowRsp returns ItemSaleFlow rows, and GMGetDailyNewPlayerNumRsp returns
 * DailyNewPlayerInfo rows. The classes hold no logic. The wire layout comes only from the
 * ProtoMember tag numbers and formats. Optional members that equal their DefaultValue are left off
 * the wire. Every class keeps an extension object, so fields it does not declare survive a decode
 * and re-encode.
 */
namespace proto
{
	/// <summary>
	/// Request with a uid and two time bounds. All three members are optional, so a request left at
	/// its zero values encodes to zero bytes, and the receiver reads uid, start_time and end_time
	/// as 0.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMGetChatRecordByUidReq")]
	public class GMGetChatRecordByUidReq : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Holds fields whose tags this class does not declare. GetExtensionObject fills it on
		/// demand, and protobuf-net writes its contents back out when serializing, so unknown
		/// fields round-trip instead of being dropped.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Each initializer in these classes matches the DefaultValue on its property. If the two
		/// differed, a value equal to the attribute would be skipped on send, but the receiver
		/// would start from the initializer and decode something else.
		/// </summary>
		private ulong _uid = default(ulong);
		private uint _start_time = default(uint);
		private uint _end_time = default(uint);

		public GMGetChatRecordByUidReq() {}
		/// <summary>
		/// TwosComplement here is a plain varint. A uid of 300 goes out as key byte 0x08 and then
		/// value bytes 0xAC 0x02. A uid of 0 is not written at all because it equals the default.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong uid
		{
			get { return _uid; }
			set { _uid = value; }
		}
		/// <summary>
		/// start_time and end_time are stored as independent uint fields. Nothing in this class
		/// ties one to the other or checks their order.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"start_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint start_time
		{
			get { return _start_time; }
			set { _start_time = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint end_time
		{
			get { return _end_time; }
			set { _end_time = value; }
		}

		/// <summary>
		/// protobuf-net calls this explicit IExtensible member. With createIfMissing false it can
		/// return null when no unknown field has been seen; with true it allocates extensionObject
		/// first.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// One chat record. It is the element type of both chat_record_info_list members, in
	/// GMGetChatRecordByUidRsp and GMGetChatRecordRsp, so changing a tag here changes the wire
	/// format of both responses.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChatRecordInfo")]
	public class ChatRecordInfo : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		private ulong _uid = default(ulong);
		private int _chat_type = default(int);
		/// <summary>
		/// Starting at the empty string matches DefaultValue(""), so an empty content is omitted
		/// from the wire and decodes back to "" rather than to a missing value.
		/// </summary>
		private string _content = "";
		private uint _chat_time = default(uint);

		public ChatRecordInfo() {}
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong uid
		{
			get { return _uid; }
			set { _uid = value; }
		}
		/// <summary>
		/// chat_type is a signed int sent as a plain varint. A negative value is sign-extended to
		/// 64 bits, so -1 costs ten value bytes, while 0 to 127 fit in one.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"chat_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int chat_type
		{
			get { return _chat_type; }
			set { _chat_type = value; }
		}
		/// <summary>
		/// Strings are sent length-prefixed in UTF-8 under wire type 2. For example, "hi" at tag 3
		/// becomes key 0x1A, length byte 0x02, then the two characters.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
		public string content
		{
			get { return _content; }
			set { _content = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"chat_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint chat_time
		{
			get { return _chat_time; }
			set { _chat_time = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Reply to GMGetChatRecordByUidReq. ret is mandatory on the wire, and the records follow as
	/// repeated tag 2 entries.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMGetChatRecordByUidRsp")]
	public class GMGetChatRecordByUidRsp : global::ProtoBuf.IExtensible
	{
		private Ret _ret;
		/// <summary>
		/// The list is created once and is readonly, so chat_record_info_list is never null.
		/// protobuf-net fills it by calling Add on this same instance, and merging into an object
		/// that already holds records appends to it rather than replacing it.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ChatRecordInfo> _chat_record_info_list = new global::System.Collections.Generic.List<ChatRecordInfo>();
		private global::ProtoBuf.IExtension extensionObject;

		public GMGetChatRecordByUidRsp() {}
		/// <summary>
		/// IsRequired = true makes ret written on every serialization, even at its default. That
		/// differs from the optional members in this file, which are skipped when they equal their
		/// DefaultValue.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Ret ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		/// <summary>
		/// There is no setter, so callers change the records through the returned list. Each record
		/// is written as its own length-delimited tag 2 entry, so an empty list writes nothing and
		/// decodes back to an empty list.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, Name=@"chat_record_info_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ChatRecordInfo> chat_record_info_list
		{
			get { return _chat_record_info_list; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// One mall configuration entry spread over 29 optional scalar fields, tags 1 to 29. Tags 1 to
	/// 15 take a one-byte key and tags 16 to 29 a two-byte key, so every field from
	/// discountbuy_desc1 onward costs one extra byte when present.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMAddMallConfInfoReq")]
	public class GMAddMallConfInfoReq : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		private int _id = default(int);
		private int _itemtype = default(int);
		private int _storebigtype = default(int);
		private int _storesmalltype = default(int);
		private int _itemid = default(int);
		private int _buy_limit_type = default(int);
		private int _buy_limit_num = default(int);
		/// <summary>
		/// The initialbuy and discountbuy groups each hold a type/cnt/desc triple twice, with
		/// suffixes 1 and 2. These are six separate scalar fields per group, not a repeated
		/// message, so each slot is set and read by name.
		/// </summary>
		private int _initialbuy_type1 = default(int);
		private int _initialbuy_cnt1 = default(int);
		private int _initialbuy_desc1 = default(int);
		private int _initialbuy_type2 = default(int);
		private int _initialbuy_cnt2 = default(int);
		private int _initialbuy_desc2 = default(int);
		private int _discountbuy_type1 = default(int);
		private int _discountbuy_cnt1 = default(int);
		private int _discountbuy_desc1 = default(int);
		private int _discountbuy_type2 = default(int);
		private int _discountbuy_cnt2 = default(int);
		private int _discountbuy_desc2 = default(int);
		private int _tagging = default(int);
		private int _refresh_time_type = default(int);
		private int _daily_refresh_time = default(int);
		private int _displaytype = default(int);
		/// <summary>
		/// sell_time_dt is the only ulong in this request. As a varint it takes one byte for values
		/// below 128 and up to ten bytes near 2^64-1; 0 is omitted.
		/// </summary>
		private ulong _sell_time_dt = default(ulong);
		private int _time_limit = default(int);
		private string _icon = "";
		private int _hot = default(int);
		/// <summary>
		/// Unlike every other field here, _active starts at 1 to agree with DefaultValue(1). An
		/// entry left at 1 is not written and is restored by the receiver's own initializer.
		/// Setting it to 0 sends tag 28 explicitly, as key bytes 0xE0 0x01 followed by value 0x00.
		/// </summary>
		private int _active = 1;
		private int _end_flag = default(int);

		public GMAddMallConfInfoReq() {}
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"itemtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int itemtype
		{
			get { return _itemtype; }
			set { _itemtype = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"storebigtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int storebigtype
		{
			get { return _storebigtype; }
			set { _storebigtype = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"storesmalltype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int storesmalltype
		{
			get { return _storesmalltype; }
			set { _storesmalltype = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"itemid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int itemid
		{
			get { return _itemid; }
			set { _itemid = value; }
		}
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"buy_limit_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int buy_limit_type
		{
			get { return _buy_limit_type; }
			set { _buy_limit_type = value; }
		}
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"buy_limit_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int buy_limit_num
		{
			get { return _buy_limit_num; }
			set { _buy_limit_num = value; }
		}
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"initialbuy_type1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int initialbuy_type1
		{
			get { return _initialbuy_type1; }
			set { _initialbuy_type1 = value; }
		}
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"initialbuy_cnt1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int initialbuy_cnt1
		{
			get { return _initialbuy_cnt1; }
			set { _initialbuy_cnt1 = value; }
		}
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"initialbuy_desc1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int initialbuy_desc1
		{
			get { return _initialbuy_desc1; }
			set { _initialbuy_desc1 = value; }
		}
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"initialbuy_type2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int initialbuy_type2
		{
			get { return _initialbuy_type2; }
			set { _initialbuy_type2 = value; }
		}
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"initialbuy_cnt2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int initialbuy_cnt2
		{
			get { return _initialbuy_cnt2; }
			set { _initialbuy_cnt2 = value; }
		}
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"initialbuy_desc2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int initialbuy_desc2
		{
			get { return _initialbuy_desc2; }
			set { _initialbuy_desc2 = value; }
		}
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"discountbuy_type1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int discountbuy_type1
		{
			get { return _discountbuy_type1; }
			set { _discountbuy_type1 = value; }
		}
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"discountbuy_cnt1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int discountbuy_cnt1
		{
			get { return _discountbuy_cnt1; }
			set { _discountbuy_cnt1 = value; }
		}
		/// <summary>
		/// Tag 16 is the first in this class whose key needs two bytes: 16 &lt;&lt; 3 = 128, which
		/// as a varint is 0x80 0x01.
		/// </summary>
		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"discountbuy_desc1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int discountbuy_desc1
		{
			get { return _discountbuy_desc1; }
			set { _discountbuy_desc1 = value; }
		}
		[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"discountbuy_type2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int discountbuy_type2
		{
			get { return _discountbuy_type2; }
			set { _discountbuy_type2 = value; }
		}
		[global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"discountbuy_cnt2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int discountbuy_cnt2
		{
			get { return _discountbuy_cnt2; }
			set { _discountbuy_cnt2 = value; }
		}
		[global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"discountbuy_desc2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int discountbuy_desc2
		{
			get { return _discountbuy_desc2; }
			set { _discountbuy_desc2 = value; }
		}
		[global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"tagging", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int tagging
		{
			get { return _tagging; }
			set { _tagging = value; }
		}
		[global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"refresh_time_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int refresh_time_type
		{
			get { return _refresh_time_type; }
			set { _refresh_time_type = value; }
		}
		[global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"daily_refresh_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int daily_refresh_time
		{
			get { return _daily_refresh_time; }
			set { _daily_refresh_time = value; }
		}
		[global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"displaytype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int displaytype
		{
			get { return _displaytype; }
			set { _displaytype = value; }
		}
		[global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"sell_time_dt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong sell_time_dt
		{
			get { return _sell_time_dt; }
			set { _sell_time_dt = value; }
		}
		[global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"time_limit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int time_limit
		{
			get { return _time_limit; }
			set { _time_limit = value; }
		}
		[global::ProtoBuf.ProtoMember(26, IsRequired = false, Name=@"icon", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
		public string icon
		{
			get { return _icon; }
			set { _icon = value; }
		}
		[global::ProtoBuf.ProtoMember(27, IsRequired = false, Name=@"hot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int hot
		{
			get { return _hot; }
			set { _hot = value; }
		}
		/// <summary>
		/// Omission relies on the receiver using the same default of 1 for tag 28. A reader that
		/// treated this tag's default as 0 would read an omitted active as 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(28, IsRequired = false, Name=@"active", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(1)]
		public int active
		{
			get { return _active; }
			set { _active = value; }
		}
		[global::ProtoBuf.ProtoMember(29, IsRequired = false, Name=@"end_flag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int end_flag
		{
			get { return _end_flag; }
			set { _end_flag = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Reply to GMAddMallConfInfoReq. It carries only the required ret, so no id or stored entry is
	/// echoed back.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMAddMallConfInfoRsp")]
	public class GMAddMallConfInfoRsp : global::ProtoBuf.IExtensible
	{
		private Ret _ret;
		private global::ProtoBuf.IExtension extensionObject;

		public GMAddMallConfInfoRsp() {}
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Ret ret
		{
			get { return _ret; }
			set { _ret = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Asks for sale totals in a time window, narrowed by item_type. Because item_type 0 equals the
	/// default and is not sent, a receiver cannot tell an explicit 0 from an absent field.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMGetMallSaleFlowReq")]
	public class GMGetMallSaleFlowReq : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		private uint _start_time = default(uint);
		private uint _end_time = default(uint);
		private int _item_type = default(int);

		public GMGetMallSaleFlowReq() {}
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"start_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint start_time
		{
			get { return _start_time; }
			set { _start_time = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint end_time
		{
			get { return _end_time; }
			set { _end_time = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"item_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int item_type
		{
			get { return _item_type; }
			set { _item_type = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Sale totals for one mall_conf_id. The item_*_count and consume_*_count members each come in
	/// gold, diamond, coupon and rune variants. The class does not compute or check any relation
	/// between item_sum_count and the per-currency counts.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ItemSaleFlow")]
	public class ItemSaleFlow : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		private int _mall_conf_id = default(int);
		private int _item_sum_count = default(int);
		private int _item_gold_count = default(int);
		private int _item_diamond_count = default(int);
		private int _item_coupon_count = default(int);
		private int _item_rune_count = default(int);
		private int _consume_gold_count = default(int);
		private int _consume_diamond_count = default(int);
		private int _consume_coupon_count = default(int);
		private int _consume_rune_count = default(int);
		private int _item_type = default(int);

		public ItemSaleFlow() {}
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mall_conf_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int mall_conf_id
		{
			get { return _mall_conf_id; }
			set { _mall_conf_id = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"item_sum_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int item_sum_count
		{
			get { return _item_sum_count; }
			set { _item_sum_count = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"item_gold_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int item_gold_count
		{
			get { return _item_gold_count; }
			set { _item_gold_count = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"item_diamond_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int item_diamond_count
		{
			get { return _item_diamond_count; }
			set { _item_diamond_count = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"item_coupon_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int item_coupon_count
		{
			get { return _item_coupon_count; }
			set { _item_coupon_count = value; }
		}
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"item_rune_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int item_rune_count
		{
			get { return _item_rune_count; }
			set { _item_rune_count = value; }
		}
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"consume_gold_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int consume_gold_count
		{
			get { return _consume_gold_count; }
			set { _consume_gold_count = value; }
		}
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"consume_diamond_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int consume_diamond_count
		{
			get { return _consume_diamond_count; }
			set { _consume_diamond_count = value; }
		}
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"consume_coupon_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int consume_coupon_count
		{
			get { return _consume_coupon_count; }
			set { _consume_coupon_count = value; }
		}
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"consume_rune_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int consume_rune_count
		{
			get { return _consume_rune_count; }
			set { _consume_rune_count = value; }
		}
		/// <summary>
		/// item_type is tag 11 here but tag 3 in GMGetMallSaleFlowReq. Only the tag number fixes
		/// wire position; declaration order and property names do not.
		/// </summary>
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"item_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int item_type
		{
			get { return _item_type; }
			set { _item_type = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Reply to GMGetMallSaleFlowReq, with one ItemSaleFlow per length-delimited tag 2 entry after
	/// the required ret.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMGetMallSaleFlowRsp")]
	public class GMGetMallSaleFlowRsp : global::ProtoBuf.IExtensible
	{
		private Ret _ret;
		/// <summary>
		/// Same readonly-list pattern as the chat responses: never null, and filled through Add
		/// during decoding.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ItemSaleFlow> _item_sale_flow_list = new global::System.Collections.Generic.List<ItemSaleFlow>();
		private global::ProtoBuf.IExtension extensionObject;

		public GMGetMallSaleFlowRsp() {}
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Ret ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		[global::ProtoBuf.ProtoMember(2, Name=@"item_sale_flow_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ItemSaleFlow> item_sale_flow_list
		{
			get { return _item_sale_flow_list; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Same time window as GMGetChatRecordByUidReq but without uid, so the tags shift. start_time
	/// is tag 1 here but tag 2 there, and bytes from one request do not decode as the other.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMGetChatRecordReq")]
	public class GMGetChatRecordReq : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		private uint _start_time = default(uint);
		private uint _end_time = default(uint);

		public GMGetChatRecordReq() {}
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"start_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint start_time
		{
			get { return _start_time; }
			set { _start_time = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint end_time
		{
			get { return _end_time; }
			set { _end_time = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Answers GMGetChatRecordReq with the same ChatRecordInfo list layout as the by-uid reply.
	/// Each record carries its own uid at tag 1, so records from different uids can share one list.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMGetChatRecordRsp")]
	public class GMGetChatRecordRsp : global::ProtoBuf.IExtensible
	{
		private Ret _ret;
		private readonly global::System.Collections.Generic.List<ChatRecordInfo> _chat_record_info_list = new global::System.Collections.Generic.List<ChatRecordInfo>();
		private global::ProtoBuf.IExtension extensionObject;

		public GMGetChatRecordRsp() {}
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Ret ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		[global::ProtoBuf.ProtoMember(2, Name=@"chat_record_info_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ChatRecordInfo> chat_record_info_list
		{
			get { return _chat_record_info_list; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Requests a per-day series over a start/end window. It has the same two tags and types as
	/// GMGetChatRecordReq, so the two requests are told apart only by the surrounding message type,
	/// not by their bytes.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMGetDailyNewPlayerNumReq")]
	public class GMGetDailyNewPlayerNumReq : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		private uint _start_time = default(uint);
		private uint _end_time = default(uint);

		public GMGetDailyNewPlayerNumReq() {}
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"start_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint start_time
		{
			get { return _start_time; }
			set { _start_time = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint end_time
		{
			get { return _end_time; }
			set { _end_time = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// One row of the daily series. A row with both fields at 0 serializes to zero bytes but is
	/// still a distinct list entry, written in the parent as key 0x12 followed by length 0x00.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DailyNewPlayerInfo")]
	public class DailyNewPlayerInfo : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// date_time is a uint varint. Values from 2^28 = 268435456 upward need five bytes, and
		/// values below 128 need one.
		/// </summary>
		private uint _date_time = default(uint);
		private int _new_player_num = default(int);

		public DailyNewPlayerInfo() {}
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"date_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint date_time
		{
			get { return _date_time; }
			set { _date_time = value; }
		}
		/// <summary>
		/// new_player_num is signed and sent as a plain varint, so a negative count would take ten
		/// value bytes. A count of 0 is omitted.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"new_player_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int new_player_num
		{
			get { return _new_player_num; }
			set { _new_player_num = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMGetDailyNewPlayerNumRsp")]
	public class GMGetDailyNewPlayerNumRsp : global::ProtoBuf.IExtensible
	{
		private Ret _ret;
		/// <summary>
		/// Readonly and initialized here, so daily_new_player_list is never null. Rows decode in
		/// the order they appear on the wire, and this class does not sort them by date_time.
		/// </summary>
		private readonly global::System.Collections.Generic.List<DailyNewPlayerInfo> _daily_new_player_list = new global::System.Collections.Generic.List<DailyNewPlayerInfo>();
		private global::ProtoBuf.IExtension extensionObject;

		public GMGetDailyNewPlayerNumRsp() {}
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Ret ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		/// <summary>
		/// Each DailyNewPlayerInfo is written as a separate length-delimited tag 2 entry. Clearing
		/// the list before sending makes the response carry only ret.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, Name=@"daily_new_player_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<DailyNewPlayerInfo> daily_new_player_list
		{
			get { return _daily_new_player_list; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
