/*
 * Declares a protobuf-net request carrying one uint image_id, and a response carrying only a Ret
 * status marked required.
 */
using proto;
using System;

namespace proto
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="SetImageReq")]
	public class SetImageReq : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;

		private uint _image_id = 0u;

		/// <summary>
		/// FixedSize writes image_id as a 4-byte fixed32, so an id of 7 takes four bytes rather
		/// than the one a varint would use.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(0L), global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="image_id", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public uint image_id
		{
			get { return this._image_id; }
			set { this._image_id = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="SetImageRsp")]
	public class SetImageRsp : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;

		private Ret _ret;

		/// <summary>
		/// Required tag 1 with no default. _ret has no initializer and stays null until a Ret is
		/// assigned.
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

}
