/*
 * Declares a protobuf message with no fields, so an instance without extension data encodes to
 * zero bytes.
 */
using ProtoBuf;
using System;

namespace proto
{
    [Serializable, ProtoContract(Name=@"GMUpdateMallConfReq")]
    public class GMUpdateMallConfReq : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
