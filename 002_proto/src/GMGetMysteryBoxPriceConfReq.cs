/*
 * Declares a protobuf message with no fields; with no extension data, it encodes as an empty byte
 * sequence.
 */
using ProtoBuf;
using System;

namespace proto
{
    [Serializable, ProtoContract(Name=@"GMGetMysteryBoxPriceConfReq")]
    public class GMGetMysteryBoxPriceConfReq : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
