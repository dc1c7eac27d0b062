/*
 * Declares a reply message holding one optional Ret under protobuf tag 1.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace proto
{
    [Serializable, ProtoContract(Name=@"GMDeleteMallConfRsp")]
    public class GMDeleteMallConfRsp : IExtensible
    {
        /// <summary>
        /// Starts null and is skipped on write while null, so a receiver that finds no tag 1 also
        /// ends up with null here.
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
