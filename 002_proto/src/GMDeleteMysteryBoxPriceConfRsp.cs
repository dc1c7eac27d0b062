/*
 * Declares a reply message whose single member is an optional Ret under tag 1, defaulting to null.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace proto
{
    [Serializable, ProtoContract(Name=@"GMDeleteMysteryBoxPriceConfRsp")]
    public class GMDeleteMysteryBoxPriceConfRsp : IExtensible
    {
        /// <summary>
        /// Non-required with a null default, so protobuf-net writes nothing for a null value.
        /// Decoding a message without tag 1 leaves the field null.
        /// </summary>
        private Ret _ret = null;
        [ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public Ret ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
