/*
 * Result status types: Ret carries a numeric code, a message and an extra int argument, and
 * CommonRsp wraps a single Ret as a reply body. The meaning of each code is not defined here.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace proto
{
    [Serializable, ProtoContract(Name = @"Ret")]
    
    public class Ret : IExtensible
    {
        private IExtension extensionObject;
        
        /// <summary>
        /// A ret of 0 is not written; since the reader also starts at 0, a zero code and an absent
        /// one look the same.
        /// </summary>
        private int _ret = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement)]
        public int ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        
        private string _msg = "";
        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = @"msg", DataFormat = DataFormat.Default)]
        public string msg
        {
            get { return _msg; }
            set { _msg = value; }
        }
        
        private int _argv = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(3, IsRequired = false, Name = @"argv", DataFormat = DataFormat.TwosComplement)]
        public int argv
        {
            get { return _argv; }
            set { _argv = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [Serializable, ProtoContract(Name = @"CommonRsp")]
    public class CommonRsp : IExtensible
    {
        private IExtension extensionObject;
        
        /// <summary>
        /// CommonRsp.ret is marked required and has neither initializer nor DefaultValue, so it
        /// stays null until assigned or read from the wire, unlike the optional ret in
        /// HttpRequestResult.
        /// </summary>
        private Ret _ret;
        [ProtoMember(1, IsRequired = true, Name = @"ret", DataFormat = DataFormat.Default)]
        public Ret ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
