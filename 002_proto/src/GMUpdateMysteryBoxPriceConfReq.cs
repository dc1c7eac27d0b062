/*
 * Declares a protobuf message with no declared fields; unless its extension object holds data, it
 * serializes to an empty byte sequence.
 */
using ProtoBuf;
using System;

namespace proto
{
    [Serializable, ProtoContract(Name=@"GMUpdateMysteryBoxPriceConfReq")]
    public class GMUpdateMysteryBoxPriceConfReq : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
