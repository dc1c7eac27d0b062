/*
 * Protobuf-net contract for a request whose only field, number 1, is a repeated list of int ids.
 * TwosComplement encodes each id as a plain varint.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
	[Serializable, ProtoContract(Name="GMDeleteOperationActivityConfReq")]
	public class GMDeleteOperationActivityConfReq : IExtensible
	{
		private IExtension extensionObject;
		/// <summary>
		/// The list is readonly and its property has only a getter, so the deserializer appends to
		/// this list rather than replacing it.
		/// </summary>
		private readonly List<int> _ids = new List<int>();

		[ProtoMember(1, Name=@"ids", DataFormat = DataFormat.TwosComplement)]
		public List<int> ids
		{
			get { return _ids; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
