/*
 * Declares a protobuf-net request carrying a uint zone, and a response returning a required Ret at
 * tag 1 plus a zone at tag 2. The same value therefore travels under tag 1 in the request and tag
 * 2 in the response.
 */
using proto;
using System;

namespace proto
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="SetUserZoneReq")]
	public class SetUserZoneReq : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;

		private uint _zone = 0u;

		/// <summary>
		/// FixedSize encodes zone as a 4-byte fixed32 regardless of its value.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(0L), global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="zone", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public uint zone
		{
			get { return this._zone; }
			set { this._zone = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="SetUserZoneRsp")]
	public class SetUserZoneRsp : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;

		private Ret _ret;
		private uint _zone = 0u;

		/// <summary>
		/// Marked required and without a DefaultValue, unlike the zone that follows it.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired=true, Name="ret", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public Ret ret
		{
			get { return this._ret; }
			set { this._ret = value; }
		}

		/// <summary>
		/// Same uint type and FixedSize format as SetUserZoneReq.zone, so the value carries over
		/// without conversion; only the tag differs.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(0L), global::ProtoBuf.ProtoMember(2, IsRequired=false, Name="zone", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public uint zone
		{
			get { return this._zone; }
			set { this._zone = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
