/*
 * Declares a protobuf-net request message whose only declared field is an optional StatReqBase
 * under tag 1, sent as key 0x0A, length and body. Undeclared tags are kept in extension storage.
 */
using System;
using ProtoBuf;

namespace proto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMGetStatSupplyUsedTimesReq")]
    public partial class GMGetStatSupplyUsedTimesReq : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// With this null, tag 1 is skipped entirely, so the request encodes to zero bytes unless
        /// extension data is present.
        /// </summary>
        private proto.StatReqBase _stat_req_base = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"stat_req_base", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(proto.StatReqBase))]
        public proto.StatReqBase stat_req_base
        {
            get { return _stat_req_base; }
            set { _stat_req_base = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
