/*
 * Defines protobuf-net contracts for GM lookups keyed by a ulong uid. One request returns
 * PaymentRecord rows for that uid, and the other returns RankEloFlow rows. Both responses share
 * one shape: a required tag 1 ret, then a readonly repeated tag 2 list that decoding appends to.
 * The row types are flat, and each member is an optional scalar or string whose default, 0 or
 * empty, is left off the wire. A reader therefore cannot tell an unset field from one set to its
 * default. The @ verbatim names yield the same text as plain literals.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace proto
{
	[Serializable, ProtoContract(Name=@"PaymentRecord")]
	public class PaymentRecord : IExtensible
	{
		/// <summary>
		/// Stays null until an undeclared field is read or a caller asks for the store with
		/// createIfMissing true.
		/// </summary>
		private IExtension extensionObject;
		private uint _id = default(uint);
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(uint))]
		public uint id
		{
			get { return _id; }
			set { _id = value; }
		}
		/// <summary>
		/// ulong varint: values up to 127 take one byte, and the full 64-bit range needs up to ten.
		/// </summary>
		private ulong _uid = default(ulong);
		[ProtoMember(2, IsRequired = false, Name=@"uid", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(ulong))]
		public ulong uid
		{
			get { return _uid; }
			set { _uid = value; }
		}
		/// <summary>
		/// Stored as text, not a numeric time, so no format is enforced here. The empty default is
		/// not sent.
		/// </summary>
		private string _date_time = "";
		[ProtoMember(3, IsRequired = false, Name=@"date_time", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string date_time
		{
			get { return _date_time; }
			set { _date_time = value; }
		}
		private string _trans_id = "";
		[ProtoMember(4, IsRequired = false, Name=@"trans_id", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string trans_id
		{
			get { return _trans_id; }
			set { _trans_id = value; }
		}
		private string _product_id = "";
		[ProtoMember(5, IsRequired = false, Name=@"product_id", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string product_id
		{
			get { return _product_id; }
			set { _product_id = value; }
		}
		private string _currency_type = "";
		[ProtoMember(6, IsRequired = false, Name=@"currency_type", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string currency_type
		{
			get { return _currency_type; }
			set { _currency_type = value; }
		}
		/// <summary>
		/// Signed int with TwosComplement rather than zigzag. A negative count round-trips but
		/// costs ten bytes, for example -5 sign-extends to a 64-bit varint.
		/// </summary>
		private int _currency_cnt = default(int);
		[ProtoMember(7, IsRequired = false, Name=@"currency_cnt", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int currency_cnt
		{
			get { return _currency_cnt; }
			set { _currency_cnt = value; }
		}
		/// <summary>
		/// Signed like currency_cnt. 0 is the default and is omitted, so an unset value and 0
		/// decode the same.
		/// </summary>
		private int _source_plat = default(int);
		[ProtoMember(8, IsRequired = false, Name=@"source_plat", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int source_plat
		{
			get { return _source_plat; }
			set { _source_plat = value; }
		}
		/// <summary>
		/// ulong at tag 9 under key byte 0x48 (9 &lt;&lt; 3 | 0). As with uid, it takes up to ten
		/// varint bytes for large values.
		/// </summary>
		private ulong _total_online = default(ulong);
		[ProtoMember(9, IsRequired = false, Name=@"total_online", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(ulong))]
		public ulong total_online
		{
			get { return _total_online; }
			set { _total_online = value; }
		}
		/// <summary>
		/// Tag 10 needs a one-byte key, 0x50, since keys stay single-byte up to tag 15.
		/// </summary>
		private int _role_level = default(int);
		[ProtoMember(10, IsRequired = false, Name=@"role_level", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int role_level
		{
			get { return _role_level; }
			set { _role_level = value; }
		}
		/// <summary>
		/// Lets protobuf-net keep PaymentRecord fields this class does not declare, so they
		/// round-trip unchanged.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	[Serializable, ProtoContract(Name=@"GMGetPaymentRecordByUidReq")]
	public class GMGetPaymentRecordByUidReq : IExtensible
	{
		private IExtension extensionObject;
		/// <summary>
		/// A uid of 0 is not written, so a request built without setting uid encodes as an empty
		/// message and decodes with uid 0.
		/// </summary>
		private ulong _uid = default(ulong);
		[ProtoMember(1, IsRequired = false, Name=@"uid", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(ulong))]
		public ulong uid
		{
			get { return _uid; }
			set { _uid = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	[Serializable, ProtoContract(Name=@"GMGetPaymentRecordByUidRsp")]
	public class GMGetPaymentRecordByUidRsp : IExtensible
	{
		private Ret _ret;
		[ProtoMember(1, IsRequired = true, Name=@"ret", DataFormat = DataFormat.Default)]
		public Ret ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		/// <summary>
		/// Readonly and never null. Callers add records with Add, decoding appends to whatever is
		/// already present, and each record is its own length-delimited tag 2 entry.
		/// </summary>
		private readonly List<PaymentRecord> _payment_list = new List<PaymentRecord>();
		[ProtoMember(2, Name=@"payment_list", DataFormat = DataFormat.Default)]
		public List<PaymentRecord> payment_list
		{
			get { return _payment_list; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	[Serializable, ProtoContract(Name=@"RankEloFlow")]
	public class RankEloFlow : IExtensible
	{
		private IExtension extensionObject;
		/// <summary>
		/// ulong varint at tag 1. A 0 key is omitted like every other default here.
		/// </summary>
		private ulong _table_key = default(ulong);
		[ProtoMember(1, IsRequired = false, Name=@"table_key", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(ulong))]
		public ulong table_key
		{
			get { return _table_key; }
			set { _table_key = value; }
		}
		private string _date_time = "";
		[ProtoMember(2, IsRequired = false, Name=@"date_time", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string date_time
		{
			get { return _date_time; }
			set { _date_time = value; }
		}
		private ulong _uid = default(ulong);
		[ProtoMember(3, IsRequired = false, Name=@"uid", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(ulong))]
		public ulong uid
		{
			get { return _uid; }
			set { _uid = value; }
		}
		/// <summary>
		/// elo_before and elo_after are separate signed varints at tags 4 and 5, with key bytes
		/// 0x20 and 0x28. For example, 1500 encodes as DC 0B: a low group of 92 with the continue
		/// bit, then 11.
		/// </summary>
		private int _elo_before = default(int);
		[ProtoMember(4, IsRequired = false, Name=@"elo_before", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int elo_before
		{
			get { return _elo_before; }
			set { _elo_before = value; }
		}
		private int _elo_after = default(int);
		[ProtoMember(5, IsRequired = false, Name=@"elo_after", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int elo_after
		{
			get { return _elo_after; }
			set { _elo_after = value; }
		}
		/// <summary>
		/// Signed season number at tag 6, under key byte 0x30. A negative value would take ten
		/// bytes, and 0 is not written.
		/// </summary>
		private int _season = default(int);
		[ProtoMember(6, IsRequired = false, Name=@"season", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int season
		{
			get { return _season; }
			set { _season = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	[Serializable, ProtoContract(Name=@"GMGetRankEloFlowByUidReq")]
	public class GMGetRankEloFlowByUidReq : IExtensible
	{
		private IExtension extensionObject;
		/// <summary>
		/// Same layout as GMGetPaymentRecordByUidReq, so the two requests produce identical bytes
		/// for the same uid.
		/// </summary>
		private ulong _uid = default(ulong);
		[ProtoMember(1, IsRequired = false, Name=@"uid", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(ulong))]
		public ulong uid
		{
			get { return _uid; }
			set { _uid = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	[Serializable, ProtoContract(Name=@"GMGetRankEloFlowByUidRsp")]
	public class GMGetRankEloFlowByUidRsp : IExtensible
	{
		private Ret _ret;
		[ProtoMember(1, IsRequired = true, Name=@"ret", DataFormat = DataFormat.Default)]
		public Ret ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		/// <summary>
		/// Getter-only list that protobuf-net fills by appending. An empty list sends no tag 2 at
		/// all, leaving only ret on the wire.
		/// </summary>
		private readonly List<RankEloFlow> _rank_elo_flow_list = new List<RankEloFlow>();
		[ProtoMember(2, Name=@"rank_elo_flow_list", DataFormat = DataFormat.Default)]
		public List<RankEloFlow> rank_elo_flow_list
		{
			get { return _rank_elo_flow_list; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
