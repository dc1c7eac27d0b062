/*
 * Declares protobuf-net messages for two exchanges named SteamPayApply and SteamPay. The apply
 * request carries a 64-bit steam_id, app_id, language, currency, item_id, qty, amount and
 * description. Its response returns an optional Ret with order_id and trans_id strings.
 * SteamPayReq also carries order_id and trans_id, as strings of the same type, alongside item and
 * currency fields. SteamPayRsp repeats those fields after a Ret and adds is_first_recharge. All
 * classes are plain data that protobuf-net maps by tag.
 */
using proto;
using System;

namespace proto
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="SteamPayApplyReq")]
	public class SteamPayApplyReq : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// FixedSize encodes the ulong as an 8-byte fixed64.
		/// </summary>
		private ulong _steam_id = 0uL;
		private uint _app_id = 0u;
		/// <summary>
		/// Each string starts as "", which matches its DefaultValue, so an unset string is omitted
		/// from the wire and reads back as empty, not null.
		/// </summary>
		private string _language = "";
		private string _currency = "";
		private string _item_id = "";
		private uint _qty = 0u;
		/// <summary>
		/// amount is a signed int while qty is unsigned. In FixedSize form a value of 1999 still
		/// takes four bytes, and 0 matches DefaultValue(0) and is omitted.
		/// </summary>
		private int _amount = 0;
		private string _description = "";

		[global::System.ComponentModel.DefaultValue(0f), global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="steam_id", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public ulong steam_id
		{
			get { return this._steam_id; }
			set { this._steam_id = value; }
		}

		[global::System.ComponentModel.DefaultValue(0L), global::ProtoBuf.ProtoMember(2, IsRequired=false, Name="app_id", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public uint app_id
		{
			get { return this._app_id; }
			set { this._app_id = value; }
		}

		[global::System.ComponentModel.DefaultValue(""), global::ProtoBuf.ProtoMember(3, IsRequired=false, Name="language", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string language
		{
			get { return this._language; }
			set { this._language = value; }
		}

		[global::System.ComponentModel.DefaultValue(""), global::ProtoBuf.ProtoMember(4, IsRequired=false, Name="currency", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string currency
		{
			get { return this._currency; }
			set { this._currency = value; }
		}

		[global::System.ComponentModel.DefaultValue(""), global::ProtoBuf.ProtoMember(5, IsRequired=false, Name="item_id", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string item_id
		{
			get { return this._item_id; }
			set { this._item_id = value; }
		}

		[global::System.ComponentModel.DefaultValue(0L), global::ProtoBuf.ProtoMember(6, IsRequired=false, Name="qty", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public uint qty
		{
			get { return this._qty; }
			set { this._qty = value; }
		}

		[global::System.ComponentModel.DefaultValue(0), global::ProtoBuf.ProtoMember(7, IsRequired=false, Name="amount", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public int amount
		{
			get { return this._amount; }
			set { this._amount = value; }
		}

		[global::System.ComponentModel.DefaultValue(""), global::ProtoBuf.ProtoMember(8, IsRequired=false, Name="description", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string description
		{
			get { return this._description; }
			set { this._description = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="SteamPayApplyRsp")]
	public class SteamPayApplyRsp : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// Optional with a null default, unlike the required ret in SetImageRsp or SetUserZoneRsp,
		/// so a response may legitimately arrive without a status.
		/// </summary>
		private Ret _ret = null;
		private string _order_id = "";
		private string _trans_id = "";

		[global::System.ComponentModel.DefaultValue(null), global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="ret", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public Ret ret
		{
			get { return this._ret; }
			set { this._ret = value; }
		}

		[global::System.ComponentModel.DefaultValue(""), global::ProtoBuf.ProtoMember(2, IsRequired=false, Name="order_id", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string order_id
		{
			get { return this._order_id; }
			set { this._order_id = value; }
		}

		[global::System.ComponentModel.DefaultValue(""), global::ProtoBuf.ProtoMember(3, IsRequired=false, Name="trans_id", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string trans_id
		{
			get { return this._trans_id; }
			set { this._trans_id = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Naming and typing differ from SteamPayApplyReq: item_count is a signed int where qty was a
	/// uint, and currency_type/currency_cnt stand where currency/amount stood. Copying values
	/// between the two needs explicit mapping.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="SteamPayReq")]
	public class SteamPayReq : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;

		private string _order_id = "";
		private string _trans_id = "";
		private string _item_id = "";
		private int _item_count = 0;
		private string _currency_type = "";
		/// <summary>
		/// Signed int in FixedSize form; zero equals the default and is not written.
		/// </summary>
		private int _currency_cnt = 0;

		[global::System.ComponentModel.DefaultValue(""), global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="order_id", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string order_id
		{
			get { return this._order_id; }
			set { this._order_id = value; }
		}

		[global::System.ComponentModel.DefaultValue(""), global::ProtoBuf.ProtoMember(2, IsRequired=false, Name="trans_id", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string trans_id
		{
			get { return this._trans_id; }
			set { this._trans_id = value; }
		}

		[global::System.ComponentModel.DefaultValue(""), global::ProtoBuf.ProtoMember(3, IsRequired=false, Name="item_id", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string item_id
		{
			get { return this._item_id; }
			set { this._item_id = value; }
		}

		/// <summary>
		/// Signed 4-byte sfixed32. A count of 1 takes four bytes, and a count of 0 is omitted.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(0), global::ProtoBuf.ProtoMember(4, IsRequired=false, Name="item_count", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public int item_count
		{
			get { return this._item_count; }
			set { this._item_count = value; }
		}

		[global::System.ComponentModel.DefaultValue(""), global::ProtoBuf.ProtoMember(5, IsRequired=false, Name="currency_type", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string currency_type
		{
			get { return this._currency_type; }
			set { this._currency_type = value; }
		}

		[global::System.ComponentModel.DefaultValue(0), global::ProtoBuf.ProtoMember(6, IsRequired=false, Name="currency_cnt", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public int currency_cnt
		{
			get { return this._currency_cnt; }
			set { this._currency_cnt = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="SteamPayRsp")]
	public class SteamPayRsp : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// Because ret takes tag 1, fields 2–7 repeat SteamPayReq's fields with the same types but
		/// each tag shifted up by one. For example, order_id is tag 1 in the request and tag 2
		/// here.
		/// </summary>
		private Ret _ret = null;
		private string _order_id = "";
		private string _trans_id = "";
		private string _item_id = "";
		private int _item_count = 0;
		private string _currency_type = "";
		private int _currency_cnt = 0;
		private bool _is_first_recharge = false;

		[global::System.ComponentModel.DefaultValue(null), global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="ret", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public Ret ret
		{
			get { return this._ret; }
			set { this._ret = value; }
		}

		[global::System.ComponentModel.DefaultValue(""), global::ProtoBuf.ProtoMember(2, IsRequired=false, Name="order_id", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string order_id
		{
			get { return this._order_id; }
			set { this._order_id = value; }
		}

		[global::System.ComponentModel.DefaultValue(""), global::ProtoBuf.ProtoMember(3, IsRequired=false, Name="trans_id", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string trans_id
		{
			get { return this._trans_id; }
			set { this._trans_id = value; }
		}

		[global::System.ComponentModel.DefaultValue(""), global::ProtoBuf.ProtoMember(4, IsRequired=false, Name="item_id", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string item_id
		{
			get { return this._item_id; }
			set { this._item_id = value; }
		}

		[global::System.ComponentModel.DefaultValue(0), global::ProtoBuf.ProtoMember(5, IsRequired=false, Name="item_count", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public int item_count
		{
			get { return this._item_count; }
			set { this._item_count = value; }
		}

		[global::System.ComponentModel.DefaultValue(""), global::ProtoBuf.ProtoMember(6, IsRequired=false, Name="currency_type", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string currency_type
		{
			get { return this._currency_type; }
			set { this._currency_type = value; }
		}

		[global::System.ComponentModel.DefaultValue(0), global::ProtoBuf.ProtoMember(7, IsRequired=false, Name="currency_cnt", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public int currency_cnt
		{
			get { return this._currency_cnt; }
			set { this._currency_cnt = value; }
		}

		/// <summary>
		/// False matches the default and is not written, so a reader that never sees tag 8 gets
		/// false.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(default(bool)), global::ProtoBuf.ProtoMember(8, IsRequired=false, Name="is_first_recharge", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public bool is_first_recharge
		{
			get { return this._is_first_recharge; }
			set { this._is_first_recharge = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
