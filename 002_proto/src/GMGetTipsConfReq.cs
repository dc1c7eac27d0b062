/*
 * Declares a protobuf message with no declared fields; apart from unknown data kept in its
 * extension object, it serializes to zero bytes.
 */
using ProtoBuf;
using System;
using dataconfig;

namespace proto
{
    [Serializable, ProtoContract(Name=@"GMGetTipsConfReq")]
    public class GMGetTipsConfReq : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
