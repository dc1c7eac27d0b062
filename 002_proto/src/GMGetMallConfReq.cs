/*
 * Declares a protobuf message with no fields; unless its extension object holds unknown data, an
 * instance serializes to zero bytes.
 */
using ProtoBuf;
using System;

namespace proto
{
    [Serializable, ProtoContract(Name=@"GMGetMallConfReq")]
    public class GMGetMallConfReq : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
