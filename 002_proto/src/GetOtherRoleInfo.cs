/*
 * Declares a protobuf-net request that carries one 64-bit id, other_uid, and a response that
 * carries one PbRoleInfo. Neither class has logic beyond property storage and extension-object
 * access.
 */
using proto;
using System;

namespace proto
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GetOtherRoleInfoReq")]
	public class GetOtherRoleInfoReq : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;

		private ulong _other_uid = 0uL;

		/// <summary>
		/// FixedSize encodes the ulong as an 8-byte fixed64, so every id written costs eight bytes
		/// regardless of its magnitude.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(0f), global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="other_uid", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
		public ulong other_uid
		{
			get { return this._other_uid; }
			set { this._other_uid = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GetOtherRoleInfoRsp")]
	public class GetOtherRoleInfoRsp : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;

		private PbRoleInfo _role_info = null;

		/// <summary>
		/// Tag 2 with no tag 1 in this class. A field a peer sends under tag 1 is kept in
		/// extensionObject rather than mapped to a property.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(null), global::ProtoBuf.ProtoMember(2, IsRequired=false, Name="role_info", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public PbRoleInfo role_info
		{
			get { return this._role_info; }
			set { this._role_info = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
