using System;

using System.Collections.Generic;
using ProtoBuf;

// Generation code, Do not edit manually!
namespace proto
{
    [ProtoContract(Name=@"ClientGetOperationAcitivityExConfListReq")]
    [Serializable]
    public class ClientGetOperationAcitivityExConfListReq : IExtensible
    {
        private IExtension extensionObject;

        public ClientGetOperationAcitivityExConfListReq() {}

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [ProtoContract(Name=@"ClientGetOperationAcitivityExConfListRsp")]
    [Serializable]
    public class ClientGetOperationAcitivityExConfListRsp : IExtensible
    {
        private Ret _ret;
        [ProtoMember(1, IsRequired = true, Name=@"ret", DataFormat = DataFormat.Default)]
        public Ret ret
        {
            get { return _ret;}
            set { _ret = value;}
        }

        private readonly List<dataconfig.x_operationactivityex_conf> _items = new List<dataconfig.x_operationactivityex_conf>();
        [ProtoMember(2, Name=@"items", DataFormat = DataFormat.Default)]
        public List<dataconfig.x_operationactivityex_conf> items
        {
            get { return _items;}
        }

        private IExtension extensionObject;

        public ClientGetOperationAcitivityExConfListRsp() {}

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
