/*
 * Declares a request message whose only field carries the StatReqBase filter shared with the hero
 * base-data and talent requests.
 */
using System;
using ProtoBuf;

namespace proto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMGetStatHeroSkillReq")]
    public partial class GMGetStatHeroSkillReq : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Left null when no filter is given, in which case tag 1 is not written and the receiver
        /// also reads null.
        /// </summary>
        private global::proto.StatReqBase _stat_req_base = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"stat_req_base", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public global::proto.StatReqBase stat_req_base
        {
            get { return _stat_req_base; }
            set { _stat_req_base = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
