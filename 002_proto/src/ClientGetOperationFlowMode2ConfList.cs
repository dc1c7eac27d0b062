using System;

using System.Collections.Generic;
using ProtoBuf;

// Generation code, Do not edit manually!
namespace proto
{
    [ProtoContract(Name=@"ClientGetFlowMode2ConfListReq")]
    [Serializable]
    public class ClientGetFlowMode2ConfListReq : IExtensible
    {
        private IExtension extensionObject;

        public ClientGetFlowMode2ConfListReq() {}

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [ProtoContract(Name=@"ClientGetFlowMode2ConfListRsp")]
    [Serializable]
    public class ClientGetFlowMode2ConfListRsp : IExtensible
    {
        private Ret _ret;
        [ProtoMember(1, IsRequired = true, Name=@"ret", DataFormat = DataFormat.Default)]
        public Ret ret
        {
            get { return _ret;}
            set { _ret = value;}
        }

        private readonly List<dataconfig.x_flowmode2_conf> _items = new List<dataconfig.x_flowmode2_conf>();
        [ProtoMember(2, Name=@"items", DataFormat = DataFormat.Default)]
        public List<dataconfig.x_flowmode2_conf> items
        {
            get { return _items;}
        }

        private IExtension extensionObject;

        public ClientGetFlowMode2ConfListRsp() {}

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
