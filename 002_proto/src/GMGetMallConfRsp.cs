/*
 * Declares a reply message that pairs an optional Ret under tag 1 with a repeated list of
 * dataconfig.x_mall_conf entries under tag 2.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace proto
{
    [Serializable, ProtoContract(Name=@"GMGetMallConfRsp")]
    public class GMGetMallConfRsp : IExtensible
    {
        private Ret _ret = null;
        [ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public Ret ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        /// <summary>
        /// Each entry is written as its own length-delimited tag-2 record, with key byte 0x12. The
        /// list is readonly and filled by appending during decode, and an empty list writes
        /// nothing.
        /// </summary>
        private readonly List<dataconfig.x_mall_conf> _items = new List<dataconfig.x_mall_conf>();
        [ProtoMember(2, Name=@"items", DataFormat = DataFormat.Default)]
        public List<dataconfig.x_mall_conf> items
        {
            get { return _items; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
