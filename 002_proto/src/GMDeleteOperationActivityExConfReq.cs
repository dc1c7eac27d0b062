/*
 * Protobuf-net contract for a request that carries a repeated int list in field 1. Each entry is
 * written as an unpacked varint.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
	[Serializable, ProtoContract(Name="GMDeleteOperationActivityExConfReq")]
	public class GMDeleteOperationActivityExConfReq : IExtensible
	{
		private IExtension extensionObject;
		/// <summary>
		/// The list is created once per message and exposed without a setter, so callers and the
		/// deserializer add items to it directly.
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
