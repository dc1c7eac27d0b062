/*
 * Protobuf-net contract for a response message whose one optional field, number 1, carries a Ret
 * result. Fields the contract does not declare go to the extension object.
 */
using System;
using ProtoBuf;

namespace proto
{
	[Serializable, ProtoContract(Name="GMAddHeroSkinCardAllRsp")]
	public class GMAddHeroSkinCardAllRsp : IExtensible
	{
		private IExtension extensionObject;
		/// <summary>
		/// Stays null until assigned, and a null member is not written to the stream.
		/// </summary>
		private Ret _ret = null;

		[global::System.ComponentModel.DefaultValueAttribute(default(Ret))]
		[ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = DataFormat.Default)]
		public Ret ret
		{
			get { return _ret; }
			set { _ret = value; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
