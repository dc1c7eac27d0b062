using System;

using System.Collections.Generic;
using ProtoBuf;

// Generation code, Do not edit manually!
namespace proto
{
    [ProtoContract(Name=@"ClientGetFlowModeConfListReq")]
    [Serializable]
    public class ClientGetFlowModeConfListReq : IExtensible
    {
        private IExtension extensionObject;

        public ClientGetFlowModeConfListReq() {}

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [ProtoContract(Name=@"ClientGetFlowModeConfListRsp")]
    [Serializable]
    public class ClientGetFlowModeConfListRsp : IExtensible
    {
        private Ret _ret;
        [ProtoMember(1, IsRequired = true, Name=@"ret", DataFormat = DataFormat.Default)]
        public Ret ret
        {
            get { return _ret;}
            set { _ret = value;}
        }

        private readonly List<dataconfig.x_flowmode_conf> _items = new List<dataconfig.x_flowmode_conf>();
        [ProtoMember(2, Name=@"items", DataFormat = DataFormat.Default)]
        public List<dataconfig.x_flowmode_conf> items
        {
            get { return _items;}
        }

        private IExtension extensionObject;

        public ClientGetFlowModeConfListRsp() {}

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
