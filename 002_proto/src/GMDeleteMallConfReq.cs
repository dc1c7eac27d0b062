/*
 * Declares a protobuf message carrying only a repeated list of int ids under tag 1.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace proto
{
    [Serializable, ProtoContract(Name=@"GMDeleteMallConfReq")]
    public class GMDeleteMallConfReq : IExtensible
    {
        /// <summary>
        /// Because the list is readonly and has no setter, decoding appends to it. Each id is its
        /// own unpacked tag-1 entry, so duplicates are kept as sent.
        /// </summary>
        private readonly List<int> _ids = new List<int>();
        [ProtoMember(1, Name=@"ids", DataFormat = DataFormat.TwosComplement)]
        public List<int> ids
        {
            get { return _ids; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
