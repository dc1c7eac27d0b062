/*
 * Protobuf-net contract for a request message with no declared fields; any fields it receives are
 * kept in its extension object.
 */
using System;
using ProtoBuf;

namespace proto
{
	[Serializable, ProtoContract(Name="GMAddHeroSkinCardAllReq")]
	public class GMAddHeroSkinCardAllReq : IExtensible
	{
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
