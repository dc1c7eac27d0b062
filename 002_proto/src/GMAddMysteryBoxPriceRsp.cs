/*
 * Declares a reply message that carries one Ret under tag 1 and an extension object that keeps
 * fields with undeclared tags.
 */
using ProtoBuf;
using System;

namespace proto
{
    [Serializable, ProtoContract(Name=@"GMAddMysteryBoxPriceRsp")]
    public class GMAddMysteryBoxPriceRsp : IExtensible
    {

        private Ret _ret;
        /// <summary>
        /// Required rather than optional, so protobuf-net does not treat the value as a skippable
        /// default; the backing field starts null.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name=@"ret", DataFormat = DataFormat.Default)]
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
