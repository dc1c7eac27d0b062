/*
 * Message holding the outcome of an HTTP request: a Ret status plus the response code and body.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace proto
{
    [Serializable, ProtoContract(Name = @"HttpRequestResult")]
    
    public class HttpRequestResult : IExtensible
    {
        private IExtension extensionObject;
        
        /// <summary>
        /// ret starts null; a null nested message is not written, and a reader that finds no tag 1
        /// leaves it null, so check for null before reading ret.ret.
        /// </summary>
        private Ret _ret = null;
        [DefaultValue(null)]
        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = DataFormat.Default)]
        public Ret ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        
        private int _response_code = default(int);
        /// <summary>
        /// A response_code of 0 is omitted on write, so a reader cannot tell a zero code from a
        /// missing one.
        /// </summary>
        [DefaultValue(default(int))]
        [ProtoMember(2, IsRequired = false, Name = @"response_code", DataFormat = DataFormat.TwosComplement)]
        public int response_code
        {
            get { return _response_code; }
            set { _response_code = value; }
        }
        
        private string _response_body = "";
        [DefaultValue("")]
        [ProtoMember(3, IsRequired = false, Name = @"response_body", DataFormat = DataFormat.Default)]
        public string response_body
        {
            get { return _response_body; }
            set { _response_body = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
